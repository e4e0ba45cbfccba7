/*
 * Startup command that calls Init on the injected player inventory service; without Retain it
 * completes as soon as Execute returns.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
	public class PlayerStorageServiceInitCommand : Command
	{
		[Inject]
		public IPlayerInventoryService PlayerInventoryService { get; set; }

		public override void Execute()
		{
			PlayerInventoryService.Init();
		}
	}
}
