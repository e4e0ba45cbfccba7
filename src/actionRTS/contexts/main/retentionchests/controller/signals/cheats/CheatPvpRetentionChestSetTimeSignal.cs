/*
 * Carries the number of seconds for the set-time cheat.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.retentionchests.controller.signals.cheats
{
	public class CheatPvpRetentionChestSetTimeSignal : Signal<int>
	{
	}
}
