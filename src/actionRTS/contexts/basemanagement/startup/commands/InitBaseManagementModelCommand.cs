/*
 * Startup command whose only work is to dispatch GetPlayerBaseInfoSignal, requesting the player's
 * base info when the command runs.
 */
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.view.signals;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.startup.commands
{
	public class InitBaseManagementModelCommand : Command
	{
		[Inject]
		public GetPlayerBaseInfoSignal GetPlayerBaseInfoSignal { get; set; }

		public override void Execute()
		{
			GetPlayerBaseInfoSignal.Dispatch();
		}
	}
}
