/*
 * Requests the member list of the player's current alliance and turns the reply into
 * AllianceMemberVO entries for the confirm VO. ServerCommand and ServerRequestParams supply the
 * command type and a request keyed by AllianceService.AllianceId. OnSuccessfulResponse stores the
 * member count on AllianceService, builds the VOs, sorts them with AllianceService.SortMembers and
 * hands the sorted list over. The own player from GameEntityService decides which entry is marked
 * as the local player.
 */
using System.Collections.Generic;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Requests.Alliance;
using Gen.Com.Elroria.Rts.Commands.Response.Alliance;
using Gen.Com.Elroria.Rts.Entities.Alliance;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.contexts.main.alliances.controller.services;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.main.alliances.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.ggLog;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.commands.network
{
	public class GetAllianceMembersServerCommand: ConfirmActionSyncServerCommand<RequestAllianceMemberListNetwork, ResponseAllianceMemberListNetwork, GetAllianceMembersConfirmSignal, GetAllianceMembersConfirmVo>
	{
		[Inject]
		public IAllianceService AllianceService { get; set; }

		[Inject]
		public IGameEntityService GameEntityService { get; set; }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
			return DataNetworkCommandNetwork.DataNetworkCommandType.AllianceMemberList;
		}

		protected override RequestAllianceMemberListNetwork ServerRequestParams()
		{
			return new RequestAllianceMemberListNetwork
			{
				AllianceId = AllianceService.AllianceId
			};
		}

        protected override void OnSuccessfulResponse(ResponseAllianceMemberListNetwork message, GetAllianceMembersConfirmVo confirmVo)
        {
			// The count comes from the raw reply, so it is stored even when the own player is
			// missing and CreateMemberVos returns an empty list.
			AllianceService.AllianceMemberCount = message.Members.Count;

			List<AllianceMemberVO> members = CreateMemberVos(message.Members);
			// Sort the members of the alliance before we sync them with your client.
			members.Sort(AllianceService.SortMembers);

			confirmVo.AllianceMembers = members;
        }

        /// <summary>
        /// Maps each network member to a VO in reply order. IsPlayerMember is true only for the
        /// entry whose MemberId equals the own player's entity id. For example, own id 42 marks
        /// just the member with MemberId 42.
        /// </summary>
        private List<AllianceMemberVO> CreateMemberVos(List<DataIAllianceMemberViewNetwork> memberList)
        {
			List<AllianceMemberVO> allianceMembers = new List<AllianceMemberVO>();

			// Create the AllianceMemberVos from the AllianceMemeberModels
			PlayerEntity player = GameEntityService.GetOwnPlayer();
			
			// This case should not happen, because the player got his own alliance member list from the server.
			// If player is null he will get a timeout.
			if (player == null)
			{
				GGLog.LogError("No own player exists, can't sync his alliance.", LogMessageType.GameLogic);
				// Returning an empty list rather than null keeps the Sort call and the confirm VO
				// assignment working.
				return allianceMembers;
			}

			for (int i = 0; i < memberList.Count; i++)
			{
				DataIAllianceMemberViewNetwork member = memberList[i];

				allianceMembers.Add(new AllianceMemberVO
				{
					Id = member.MemberId,
					Name = member.MemberName,
					Level = member.Level,
					Rank = member.RankId,
					PvpPoints = member.PvpPoints,
					IsPlayerMember = member.MemberId == player.GameEntityToken.EntityId
				});
			}

			return allianceMembers;
        }
    }
}
