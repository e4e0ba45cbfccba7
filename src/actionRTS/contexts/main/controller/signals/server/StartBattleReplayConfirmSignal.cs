/*
 * StrangeIoC signal that passes a StartBattleReplayConfirmVO first and a CommandStatusEnum second;
 * listeners must take them in that order.
 */
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.controller.commands.network.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals.server
{
    public class StartBattleReplayConfirmSignal : Signal<StartBattleReplayConfirmVO, CommandStatusEnum>
    {
    }
}
