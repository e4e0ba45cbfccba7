/*
 * Delivers the built ServerStartPvpBattleConfirmVo and a status; the enemy-found mediator starts
 * the battle on Success.
 */
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.main.controller.utils;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network
{
	public class ServerStartPvpBattleConfirmSignal : Signal<ServerStartPvpBattleConfirmVo, CommandStatusEnum>
	{
	}
}
