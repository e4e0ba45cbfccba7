/*
 * Carries a ranking confirm VO together with a command status to the listeners bound to it.
 */
using com.elroria.actionRTS.contexts.main.rankings.controller.signals.vos;
using com.elroria.actionRTS.contexts.main.controller.utils;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.rankings.controller.signals
{
    public class GetRankingInfoConfirmSignal : Signal<GetRankingInfoConfirmVO, CommandStatusEnum>
    {
    }
}
