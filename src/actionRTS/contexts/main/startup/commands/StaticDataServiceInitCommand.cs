/*
 * Startup command that calls Init on the injected static data service; it is not retained, so it
 * finishes synchronously.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
	public class StaticDataServiceInitCommand : Command
	{
        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        public override void Execute()
		{
			StaticDataService.Init();
		}
	}
}
