/*
 * StrangeIoC signal that passes a ReplayData together with an int argument.
 */
using com.elroria.actionRTS.contexts.main.model.network;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals
{
	public class PvpBattleReplaySyncSignal : Signal<ReplayData, int>
	{
	}
}
