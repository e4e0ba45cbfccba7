/*
 * StrangeIoC signal that passes a GetBattleLogMessageInfoConfirmVO and then a CommandStatusEnum,
 * in that order.
 */
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals.server
{
    public class GetBattleLogMessageInfoConfirmSignal : Signal<GetBattleLogMessageInfoConfirmVO, CommandStatusEnum>
    {
    }
}
