/*
 * Signal carrying a StartPvpBattleVO with the battle id, building mappings, defense map id and
 * allowed unit amount.
 */
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.logic
{
	public class StartPvpBattleSignal : Signal<StartPvpBattleVO>
	{
	}
}
