/*
 * Injected command that asks the server to select a zone: it needs the RequestingZoneSelection
 * network state, sends the zone name as the ZoneSelection request payload, and passes the server's
 * status to the confirm signal.
 */
using System.Text;
using com.elroria.network.enums;
using com.elroria.dallaBex;
using com.elroria.network.messageHandling.controller.commands;
using com.elroria.network.protobuf;
using com.elroria.network.signals;
using Gen.Com.Elroria.Rts.Commands.Data;


namespace com.elroria.network.controller.commands
{
	public class NetworkZoneSelectionCommand : AServerActionCommand<EmptyRequestIdNetwork, EmptyRequestIdNetwork>
	{
		[Inject]
		public string Zone { get; set; }

		[Inject]
		public NetworkZoneSelectionConfirmSignal ConfirmSignal { get; set; }

		protected override DallaBexState RequiredNetworkState ()
		{
			return DallaBexState.RequestingZoneSelection;
		}

		public override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand ()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.ZoneSelection;
		}

		public override EmptyRequestIdNetwork ServerRequestParams ()
		{
            // The zone is encoded as ASCII, so any non-ASCII character is sent as a replacement
            // byte.
            return new EmptyRequestIdNetwork(Encoding.ASCII.GetBytes(Zone)) { CommandName = "ZoneSelection" };
		}

		public override bool ValidateAction ()
		{
			return true;
		}

		public override void HandleResponse (ServerActionCommandStatus status, EmptyRequestIdNetwork message)
		{
			// Only the status is dispatched, and the response message is not passed on.
			ConfirmSignal.Dispatch(status);
		}
	}
}
