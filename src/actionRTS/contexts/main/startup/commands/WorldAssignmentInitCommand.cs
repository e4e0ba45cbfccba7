/*
 * Startup command that calls Init on the injected web service request service; it is not retained,
 * so it completes synchronously.
 */
using com.elroria.network.worldassignment.services;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
	public class WorldAssignmentInitCommand : Command
	{
		[Inject]
		public IWebServiceRequestService WebServiceRequestService { get; set; }

		public override void Execute()
		{
			WebServiceRequestService.Init();
		}
	}
}
