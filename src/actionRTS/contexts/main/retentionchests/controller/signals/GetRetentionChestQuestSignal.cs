/*
 * Parameterless request for the PvE retention chest quest.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.retentionchests.controller.signals
{
	public class GetRetentionChestQuestSignal : Signal
	{
	}
}
