/*
 * Carries the star count for the set-stars cheat.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.retentionchests.controller.signals.cheats
{
	public class CheatPvpRetentionChestSetStarsSignal : Signal<int>
	{
	}
}
