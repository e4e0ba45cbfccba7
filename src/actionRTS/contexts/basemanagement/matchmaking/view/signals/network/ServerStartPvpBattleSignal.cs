/*
 * Signal carrying a ServerStartPvpBattleVO, which holds only a battle id and an allowed unit
 * amount.
 */
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.network.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.network
{
	public class ServerStartPvpBattleSignal : Signal<ServerStartPvpBattleVO>
	{
	}
}
