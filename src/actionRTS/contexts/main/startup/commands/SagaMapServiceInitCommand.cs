/*
 * Startup command that calls Init on the injected saga map service; it is not retained and ends
 * synchronously.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
	public class SagaMapServiceInitCommand : Command
	{
		[Inject]
		public ISagaMapService SagaMapService { get; set; }

		public override void Execute()
		{
			SagaMapService.Init();
		}
	}
}
