/*
 * Fetches the alliance's internal view from the server and passes its internal description to the
 * caller as the announcement through the confirm VO.
 */
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Request.Alliance;
using Gen.Com.Elroria.Rts.Commands.Response.Alliance;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.commands.network
{
	public class GetAllianceInternalsServerCommand : ConfirmActionSyncServerCommand<RequestAllianceInternalInfoNetwork, ResponseAllianceInternalInfoNetwork, GetAllianceInternalsConfirmSignal, GetAllianceInternalsConfirmVO>
	{
		protected override void OnSuccessfulResponse(ResponseAllianceInternalInfoNetwork message, GetAllianceInternalsConfirmVO confirmVo)
		{
			// A missing internal view yields an empty announcement, not null.
			confirmVo.Announcement = message.AllianceInternalView != null ? message.AllianceInternalView.InternalDescription : string.Empty;
		}

		protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.AllianceInternalInfo;
		}

		protected override RequestAllianceInternalInfoNetwork ServerRequestParams()
		{
			// The request carries no parameters.
			return new RequestAllianceInternalInfoNetwork();
		}
	}
}
