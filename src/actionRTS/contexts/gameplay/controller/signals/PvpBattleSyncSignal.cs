/*
 * Has the same argument types as PveBattleSyncSignal, a BattleLogLocalData and a bool, under its
 * own signal type.
 */
using com.elroria.actionRTS.contexts.main.model.localData;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals
{
	public class PvpBattleSyncSignal : Signal<BattleLogLocalData, bool>
	{
	}
}
