/*
 * Fetches the public profile of an alliance chosen by the injected GetAlliancePublicInfoVo and
 * copies its description, leader name, average PvP points and member count into the confirm VO.
 * The alliance id comes from the injected parameters, not from AllianceService, so the query is
 * not tied to the player's own alliance.
 */
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Requests.Alliance;
using Gen.Com.Elroria.Rts.Commands.Response.Alliance;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.commands.network
{
	public class GetAlliancePublicInfoServerCommand: ConfirmActionSyncServerCommand<RequestAlliancePublicInfoNetwork, ResponseAlliancePublicInfoNetwork, GetAlliancePublicInfoConfirmSignal, GetAlliancePublicInfoConfirmVO>
	{
		[Inject]
		public GetAlliancePublicInfoVo Params {get;set;}

        protected override void OnSuccessfulResponse(ResponseAlliancePublicInfoNetwork message, GetAlliancePublicInfoConfirmVO confirmVo)
        {
			// Description and member count are read from message.Alliance, while leader name and
			// average points are read from the reply itself.
			confirmVo.Description = message.Alliance.ExternalDescription;
			confirmVo.LeaderName = message.LeaderName;
			confirmVo.AveragePvpPoints = message.AveragePvpPoints;
			confirmVo.CurrentMemberCount = message.Alliance.MemberCount;
        }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
			return DataNetworkCommandNetwork.DataNetworkCommandType.AlliancePublicInfo;
		}

        protected override RequestAlliancePublicInfoNetwork ServerRequestParams()
		{
			return new RequestAlliancePublicInfoNetwork
			{
				AllianceId = Params.AllianceId
			};
		}
	}
}
