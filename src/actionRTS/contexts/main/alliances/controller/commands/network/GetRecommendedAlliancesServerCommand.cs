/*
 * Asks the server for recommended alliances with an empty request and converts each returned entry
 * into an AllianceEntryVO with id, name, current and maximum member count. OnSuccessfulResponse
 * builds a fresh list on each call, so the confirm VO holds only the latest reply's entries, in
 * server order. HandleTimeoutError maps the timeout path to CommandStatusEnum.Timeout.
 */
using System.Collections.Generic;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Request.Alliance;
using Gen.Com.Elroria.Rts.Commands.Response.Alliance;
using Gen.Com.Elroria.Rts.Entities.Alliance;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.main.alliances.vos;
using com.elroria.actionRTS.contexts.main.controller.utils;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.commands.network
{
	public class GetRecommendedAlliancesServerCommand: ConfirmActionSyncServerCommand<RequestRecommendedAlliancesNetwork, ResponseRecommendedAlliancesNetwork, GetRecommendedAlliancesConfirmSignal, GetRecommendedAlliancesConfirmVo>
	{
        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.RecommendedAlliances;
		}

        protected override RequestRecommendedAlliancesNetwork ServerRequestParams()
		{
			// No fields are set, so the request carries no filter from the client.
			return new RequestRecommendedAlliancesNetwork();
		}

        protected override void OnSuccessfulResponse(ResponseRecommendedAlliancesNetwork message, GetRecommendedAlliancesConfirmVo confirmVo)
        {
			// A new list replaces any earlier one. With zero recommendations the VO gets an empty
			// list rather than null.
			confirmVo.RecommendedAlliances = new List<AllianceEntryVO>();

			for (int i = 0; i < message.RecommendedAlliances.Count; i++)
			{
				DataIRecommendedAllianceViewNetwork allianceNetwork = message.RecommendedAlliances[i];

				confirmVo.RecommendedAlliances.Add(new AllianceEntryVO
				{
					Id = allianceNetwork.AllianceId,
					Name = allianceNetwork.AllianceName,
					CurrentMemberCount = allianceNetwork.MemberCount,
					MaxMemberCount = allianceNetwork.MemberCap
				});
			}
		}

        /// <summary>
        /// Returns Timeout whatever confirmVo contains.
        /// </summary>
        protected override CommandStatusEnum HandleTimeoutError(GetRecommendedAlliancesConfirmVo confirmVo)
        {
			// If the server is busy recommended alliances will be null. In that case we want a request timeout event instead of the default null exception.
			return CommandStatusEnum.Timeout;
		}
    }
}
