/*
 * Startup command calling Init on the injected defense service; it is not retained, so it
 * completes synchronously.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
	public class PlayerDefenseServiceInitCommand : Command
	{
		[Inject]
		public IDefenseService DefenseService { get; set; }

		public override void Execute()
		{
			DefenseService.Init();
		}
	}
}
