/*
 * Requests the full alliance view from the server and applies it through
 * AllianceUtility.FirstSyncAlliance. That applies alliance info, rank, alliance entity and chat
 * history in one pass. Logging is routed as ServerSync, and responses with no status or an
 * INVALID_ALLIANCE status are kept out of the debug log.
 */
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Requests.Alliance;
using Gen.Com.Elroria.Rts.Commands.Response.Alliance;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using com.elroria.actionRTS.contexts.main.alliances.controller.services;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.ggLog;
using com.elroria.network.enums;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.commands.network
{
	public class FirstSyncAllianceServerCommand : ActionSyncServerCommand<RequestAllianceInfoNetwork, ResponseAllianceInfoNetwork>
	{
		[Inject]
		public IAllianceService AllianceService { get; set; }
		[Inject]
		public IGameEntityService GameEntityService { get; set; }
		[Inject]
		public IAllianceChatService AllianceChatService { get; set; }

		protected override LogMessageType LogMessageType { get { return LogMessageType.ServerSync; } }

		/// <summary>
		/// Returns without logging when dataStatus is null or INVALID_ALLIANCE; all other statuses
		/// reach the base logger.
		/// </summary>
		protected override void LogDebugMessage(LogType logType, ServerCommandStatus commandStatus, DataStatusCodeNetwork dataStatus)
		{
			if (dataStatus == null || dataStatus.Value == DataStatusCodeNetwork.DataStatusCodeType.INVALID_ALLIANCE)
			{
				//Often occurring but meaningless status, ignore
				return;
			}

			base.LogDebugMessage(logType, commandStatus, dataStatus);
		}

		/// <summary>
		/// A missing own player or own member entry is only logged inside the utility, and the
		/// command itself still ends as a success.
		/// </summary>
		protected override void OnSuccessfulResponse(ResponseAllianceInfoNetwork message)
		{
			AllianceUtility.FirstSyncAlliance(message.Alliance, message.AllianceMembers, message.EntityUpdates, AllianceService, AllianceChatService, GameEntityService);

		}

		protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.AllianceInfo;
		}

		protected override RequestAllianceInfoNetwork ServerRequestParams()
		{
			// The request carries no parameters.
			return new RequestAllianceInfoNetwork();
		}
	}
}
