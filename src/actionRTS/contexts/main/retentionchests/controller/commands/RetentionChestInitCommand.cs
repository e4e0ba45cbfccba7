/*
 * Starts the retention chest feature by dispatching the signal that asks for the current PvP chest
 * state; it takes no input and does nothing else.
 */
using com.elroria.actionRTS.contexts.main.retentionchests.controller.signals;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.retentionchests.controller.commands
{
	public class RetentionChestInitCommand : Command
	{
		[Inject]
		public GetPvpRetentionChestSignal GetPvpRetentionChestSignal { get; set; }

		public override void Execute()
		{
			GetPvpRetentionChestSignal.Dispatch();
		}
	}
}
