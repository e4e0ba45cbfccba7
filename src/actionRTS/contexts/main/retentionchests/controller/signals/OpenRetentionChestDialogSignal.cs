/*
 * Carries the id of the quest whose PvE chest dialog should open.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.retentionchests.controller.signals
{
	public class OpenRetentionChestDialogSignal : Signal<int>
	{
	}
}
