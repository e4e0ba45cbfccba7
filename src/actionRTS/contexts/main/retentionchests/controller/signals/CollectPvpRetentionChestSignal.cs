/*
 * Parameterless request to collect the PvP retention chest.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.retentionchests.controller.signals
{
	public class CollectPvpRetentionChestSignal : Signal
	{
	}
}
