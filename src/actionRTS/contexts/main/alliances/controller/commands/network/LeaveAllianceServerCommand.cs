/*
 * Sends an empty leave request for the player's current alliance. Once the server confirms, it
 * clears the local alliance data through AllianceService.RemoveAllianceData. No local check comes
 * before the request, and the confirm VO carries nothing.
 */
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Request.Alliance;
using Gen.Com.Elroria.Rts.Commands.Response.Alliance;
using com.elroria.actionRTS.contexts.main.alliances.controller.services;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.commands.network
{
	public class LeaveAllianceServerCommand: ConfirmActionSyncServerCommand<RequestLeaveAllianceNetwork, ResponseLeaveAllianceNetwork, LeaveAllianceConfirmSignal, EmptyConfirmVo>
	{
		[Inject]
		public IAllianceService AllianceService {get;set;}

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
			return DataNetworkCommandNetwork.DataNetworkCommandType.LeaveAlliance;
		}

        protected override RequestLeaveAllianceNetwork ServerRequestParams()
        {
			return new RequestLeaveAllianceNetwork {};
		}

        protected override void OnSuccessfulResponse(ResponseLeaveAllianceNetwork message, EmptyConfirmVo confirmVo)
        {
			// The data is cleared only after a successful reply, so a failed or timed-out request
			// leaves the local alliance state in place.
			AllianceService.RemoveAllianceData();
        }
	}
}
