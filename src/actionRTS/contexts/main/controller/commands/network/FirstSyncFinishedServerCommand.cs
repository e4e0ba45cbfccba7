/*
 * Tells the server that the first sync has finished, sending the account id with the
 * LoginSourceClient constant as the login source; it adds no response handling of its own.
 */
using com.elroria.actionRTS.contexts.main.services;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using Gen.Com.Elroria.Rts.Commands.Requests;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
	public class FirstSyncFinishedServerCommand : ActionSyncServerCommand<RequestSyncFinishedNetwork, ResponseSyncFinishedNetwork>
	{
		const int LoginSourceClient = 0;

		[Inject]
		public IUserPrefsService UserPrefsService { get; set; }

		protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.SyncFinished;
		}

		protected override RequestSyncFinishedNetwork ServerRequestParams()
		{
			// long.Parse throws if the stored AccountID is null, not numeric or outside the long
			// range, so the request can only be built from a numeric account id.
			return new RequestSyncFinishedNetwork()
			{
				AccountId = long.Parse(UserPrefsService.AccountID),
				LoginSource = LoginSourceClient
			};
		}
	}
}
