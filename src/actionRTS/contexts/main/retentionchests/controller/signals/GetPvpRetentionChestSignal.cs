/*
 * Parameterless request for the current PvP chest state.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.retentionchests.controller.signals
{
	public class GetPvpRetentionChestSignal : Signal
	{
	}
}
