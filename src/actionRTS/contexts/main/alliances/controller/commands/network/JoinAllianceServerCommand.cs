/*
 * Joins the alliance whose id arrives in the injected JoinAllianceVO. On success, the reply's
 * alliance, member list and entity updates go to AllianceUtility.FirstSyncAlliance together with
 * the alliance, chat and entity services. The alliance name is then put on the confirm VO. The
 * ALLIANCE_FULL status code gets its own handling: LogDebugMessage leaves it out of the debug log,
 * and MapServerError turns it into CommandStatusEnum.AllianceFull so the caller can tell it apart
 * from other failures.
 */
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Request.Alliance;
using Gen.Com.Elroria.Rts.Commands.Response.Alliance;
using Gen.Com.Elroria.Rts.Entities.Alliance;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.main.alliances.model.impl;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.alliances.controller.services;
using com.elroria.network;
using UnityEngine;
using com.elroria.network.enums;
using com.elroria.actionRTS.utils;
using Gen.Com.Elroria.Rts.Attributes.Alliance;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.commands.network
{
	public class JoinAllianceServerCommand: ConfirmActionSyncServerCommand<RequestJoinAllianceNetwork, ResponseJoinAllianceNetwork, JoinAllianceConfirmSignal, JoinAllianceConfirmVo>
	{
		/// <summary>
		/// Only AllianceId is read from Params.
		/// </summary>
		[Inject]
		public JoinAllianceVO Params {get;set;}

		[Inject]
		public IAllianceService AllianceService { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

		[Inject]
		public IAllianceChatService AllianceChatService {get;set;}

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
			return DataNetworkCommandNetwork.DataNetworkCommandType.JoinAlliance;
		}

        protected override RequestJoinAllianceNetwork ServerRequestParams()
		{
			return new RequestJoinAllianceNetwork
			{
				AllianceId = Params.AllianceId
			};
		}

        protected override void OnSuccessfulResponse(ResponseJoinAllianceNetwork message, JoinAllianceConfirmVo confirmVo)
        {
			AllianceUtility.FirstSyncAlliance(message.Alliance, message.AllianceMembers, message.EntityUpdates, AllianceService, AllianceChatService, GameEntityService);

			confirmVo.AllianceName = message.Alliance.AllianceName;
        }

        protected override void LogDebugMessage(LogType logType, ServerCommandStatus commandStatus, DataStatusCodeNetwork dataStatus)
        {
			// Prevent debug log for ALLIANCE_FULL error, we handle this only in GUI.
			if (dataStatus == null || dataStatus.Value == DataStatusCodeNetwork.DataStatusCodeType.ALLIANCE_FULL)
				return;

            base.LogDebugMessage(logType, commandStatus, dataStatus);
        }

        protected override CommandStatusEnum MapServerError(DataStatusCodeNetwork.DataStatusCodeType dataStatusCodeType)
        {
			switch (dataStatusCodeType)
			{
				case DataStatusCodeNetwork.DataStatusCodeType.ALLIANCE_FULL:
					return CommandStatusEnum.AllianceFull;
			}

			// Every code other than ALLIANCE_FULL becomes UnmappedStatusCode. Unlike in
			// KickMemberServerCommand, the base mapping is not consulted here.
			return CommandStatusEnum.UnmappedStatusCode;
        }
    }
}
