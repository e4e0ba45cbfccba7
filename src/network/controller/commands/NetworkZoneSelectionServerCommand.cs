/*
 * Selects a zone by sending the injected zone name as ASCII bytes in an EmptyRequestIdNetwork
 * under the ZoneSelection command, in the RequestingZoneSelection state. Only the resulting status
 * reaches NetworkZoneSelectionConfirmSignal.
 */
namespace com.elroria.network.controller.commands {
	using System.Text;
	using Gen.Com.Elroria.Rts.Commands.Data;
	using com.elroria.dallaBex;
	using com.elroria.network.enums;
	using com.elroria.network.protobuf;
	using com.elroria.network.signals;
	using Extensions.External.DallaBex.messageHandling.controller.commands.@base;

	public class NetworkZoneSelectionServerCommand : SyncServerCommand<EmptyRequestIdNetwork, EmptyRequestIdNetwork> {
		[Inject]
		public string Zone { get; set; }

		[Inject]
		public NetworkZoneSelectionConfirmSignal ConfirmSignal { get; set; }

		protected override DallaBexState RequiredNetworkState() {
			return (DallaBexState.RequestingZoneSelection);
		}

		protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand() {
			return (DataNetworkCommandNetwork.DataNetworkCommandType.ZoneSelection);
		}

		protected override EmptyRequestIdNetwork ServerRequestParams() {
			// Encoding.ASCII turns non-ASCII characters into '?'; CommandName is what ToString
			// returns.
			return new EmptyRequestIdNetwork(Encoding.ASCII.GetBytes(Zone)) { CommandName = "ZoneSelection" };
		}

		protected override void HandleResponse(ServerCommandStatus status, EmptyRequestIdNetwork message) {
			// The response body is ignored; only the status is reported.
			this.ConfirmSignal.Dispatch(status);
		}
	}
}
