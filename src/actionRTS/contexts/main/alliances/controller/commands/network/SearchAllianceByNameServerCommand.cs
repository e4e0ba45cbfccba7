/*
 * Looks up an alliance by the injected name and fills the confirm VO with one AllianceEntryVO
 * holding id, name, current and maximum member count. The INVALID_ALLIANCE status gets its own
 * handling: MapServerError turns it into CommandStatusEnum.InvalidAlliance, and LogDebugMessage
 * keeps it out of the debug log. HandleTimeoutError maps the timeout path to Timeout.
 */
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Requests.Alliance;
using Gen.Com.Elroria.Rts.Commands.Response.Alliance;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.main.alliances.vos;
using com.elroria.actionRTS.contexts.main.controller.utils;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.commands.network
{
	public class SearchAllianceByNameServerCommand: ConfirmActionSyncServerCommand<RequestAllianceSearchByNameNetwork, ResponseAllianceSearchByNameNetwork, GetSearchAllianceByNameConfirmSignal, GetSearchAllianceByNameConfirmVo>
	{
		/// <summary>
		/// The name is sent exactly as injected; no trimming or length check happens here.
		/// </summary>
		[Inject]
		public string SearchAllianceName {get;set;}

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
			return DataNetworkCommandNetwork.DataNetworkCommandType.AllianceSearchByName;
		}

        protected override RequestAllianceSearchByNameNetwork ServerRequestParams()
        {
			return new RequestAllianceSearchByNameNetwork
			{
				Name = SearchAllianceName
			};
		}

        protected override void OnSuccessfulResponse(ResponseAllianceSearchByNameNetwork message, GetSearchAllianceByNameConfirmVo confirmVo)
        {
			// Only a single alliance is read from the reply, so the result holds one entry, not a
			// list.
			confirmVo.Alliance = new AllianceEntryVO
			{
				Id = message.Alliance.AllianceId,
				Name = message.Alliance.AllianceName,
				CurrentMemberCount = message.Alliance.MemberCount,
				MaxMemberCount = message.Alliance.MemberCap
			};
        }

        protected override void LogDebugMessage(LogType logType, com.elroria.network.enums.ServerCommandStatus commandStatus, DataStatusCodeNetwork dataStatus)
        {
			// We dont want this error in the logs.
			if(dataStatus == null || dataStatus.Value == DataStatusCodeNetwork.DataStatusCodeType.INVALID_ALLIANCE)
				return;

			base.LogDebugMessage(logType, commandStatus, dataStatus);
        }

        protected override CommandStatusEnum MapServerError(DataStatusCodeNetwork.DataStatusCodeType dataStatusCodeType)
        {
            if(dataStatusCodeType == DataStatusCodeNetwork.DataStatusCodeType.INVALID_ALLIANCE)
				return CommandStatusEnum.InvalidAlliance;

            // Every other code keeps the base mapping.
            return base.MapServerError(dataStatusCodeType);
        }

        protected override CommandStatusEnum HandleTimeoutError(GetSearchAllianceByNameConfirmVo confirmVo)
        {
			// If the server is busy search alliance will be null. In that case we want a request timeout event instead of the default null exception.
			return CommandStatusEnum.Timeout;
		}
    }
}
