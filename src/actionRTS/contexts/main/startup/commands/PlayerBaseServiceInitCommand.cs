/*
 * Startup command that calls Init on the injected player base service; it does not retain, so it
 * finishes when Execute returns.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
	public class PlayerBaseServiceInitCommand : Command
	{
		[Inject]
		public IPlayerBaseService PlayerBaseService { get; set; }

		public override void Execute()
		{
			PlayerBaseService.Init();
		}
	}
}
