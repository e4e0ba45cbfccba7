/*
 * StrangeIoC signal that passes the CollectQuestRewardsConfirmVO first, then its CommandStatusEnum
 * status.
 */
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals.server
{
    public class CollectQuestRewardsConfirmSignal : Signal<CollectQuestRewardsConfirmVO, CommandStatusEnum>
    {
    }
}
