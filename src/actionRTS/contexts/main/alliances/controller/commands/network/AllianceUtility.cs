/*
 * Turns alliance data received from the server into client-side alliance and chat state.
 * FirstSyncAlliance finds the own player, then finds that player's entry in the member list with
 * GetOwnMemberFromServerData. It then pushes the alliance data and the player's rank into the
 * alliance service, assigns the alliance entity, and hands the converted chat history to the chat
 * service. Each chat message's server event type is translated through
 * ConvertServerMessageTypeToClientMessageType, which the chat-event command also uses for single
 * messages.
 */
using Gen.Com.Elroria.Rts.Commands.Requests.Alliance;
using Gen.Com.Elroria.Rts.Entities.Alliance;
using com.elroria.actionRTS.contexts.main.alliances.controller.services;
using com.elroria.actionRTS.contexts.main.alliances.model;
using com.elroria.actionRTS.contexts.main.alliances.model.impl;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.alliances.controller.enums;
using com.elroria.ggLog;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.contexts.main.controller.services;
using Gen.Com.Elroria.Warlands.Protocol.Data;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.commands.network
{
	public static class AllianceUtility
	{
		/// <summary>
		/// Maps the six known server event types one to one; any other value, including unset ones,
		/// falls through to None rather than throwing.
		/// </summary>
		public static AllianceChatMessageType ConvertServerMessageTypeToClientMessageType(DataAllianceEventTypeNetwork.DataAllianceEventTypeType value)
		{
			switch (value)
			{
				case DataAllianceEventTypeNetwork.DataAllianceEventTypeType.JOIN:
					return AllianceChatMessageType.Joined;
				case DataAllianceEventTypeNetwork.DataAllianceEventTypeType.LEAVE:
					return AllianceChatMessageType.Left;
				case DataAllianceEventTypeNetwork.DataAllianceEventTypeType.KICK:
					return AllianceChatMessageType.Kicked;
				case DataAllianceEventTypeNetwork.DataAllianceEventTypeType.MESSAGE:
					return AllianceChatMessageType.UserMessage;
				case DataAllianceEventTypeNetwork.DataAllianceEventTypeType.PROMOTE:
					return AllianceChatMessageType.Promoted;
				case DataAllianceEventTypeNetwork.DataAllianceEventTypeType.DEMOTE:
					return AllianceChatMessageType.Demoted;
				default:
					return AllianceChatMessageType.None;
			}
		}

		/// <summary>
		/// Requires an own player who also appears in allianceMembers; if either is missing, it
		/// logs an error and returns before calling any service, so no alliance state is half
		/// written.
		/// </summary>
		public static void FirstSyncAlliance (DataIAllianceFullViewNetwork alliance, IList<DataIAllianceMemberViewNetwork> allianceMembers, IList<DataEntityUpdateNetwork> entityUpdates, IAllianceService allianceService, IAllianceChatService allianceChatService, IGameEntityService gameEntityService)
		{
			PlayerEntity player = gameEntityService.GetOwnPlayer();
			if (player == null)
			{
				GGLog.LogError("No own player exists, can't sync his alliance.", LogMessageType.GameLogic);
				return;
			}

			DataIAllianceMemberViewNetwork member = GetOwnMemberFromServerData(allianceMembers, player.GameEntityToken.EntityId);
			if (member == null)
			{
				GGLog.LogError("Player doesn't exist in the provided alliance, won't update alliance information.", LogMessageType.GameLogic);
				return;
			}

			// The rank stored is the own member's RankId, not a value from the alliance view,
			// which is why the member lookup has to succeed first.
			allianceService.UpdateAllianceInformation(alliance.AllianceId, alliance.AllianceName, alliance.ExternalDescription, member.RankId);
			allianceService.AllianceMemberCount = alliance.MemberCount;

			// Only the first update of type ALLIANCE is assigned, because the loop breaks after
			// it; if the list has none, no alliance entity is assigned at all.
			for (int i = 0; i < entityUpdates.Count; ++i)
			{
				DataEntityUpdateNetwork entityUpdate = entityUpdates[i];
				if (entityUpdate.EntityToken.Type.Value == Gen.Com.Elroria.Rts.Entities.DataEntityTypeNetwork.DataEntityTypeType.ALLIANCE)
				{
					allianceService.AssignAllianceEntity(entityUpdate);
					break;
				}
			}

			List<DataAllianceChatMessageViewNetwork> messagesFromServer = alliance.ChatMessages;
			// 20 is only the starting capacity; a longer history still converts every message.
			var messages = new List<IAllianceChatMessageModel>(20);
			for (int i = 0; i < messagesFromServer.Count; ++i)
			{
				var serverMessage = messagesFromServer[i];
				messages.Add(new AllianceChatMessageModel(serverMessage.MessageId, serverMessage.Timestamp, serverMessage.PlayerId, serverMessage.PlayerName, serverMessage.XmlRankId, serverMessage.MessageText, ConvertServerMessageTypeToClientMessageType(serverMessage.Type.Value)));
			}
			// The whole history is passed in one call after conversion, so the chat service sees
			// the complete list at once.
			allianceChatService.FirstSyncChatMessages(messages);

		}

		/// <summary>
		/// Scans the whole list without breaking, so if the id appears twice the last match is
		/// returned; an empty list or no match yields null.
		/// </summary>
		public static DataIAllianceMemberViewNetwork GetOwnMemberFromServerData(IList<DataIAllianceMemberViewNetwork> members, int ownPlayerEntityId)
		{
			DataIAllianceMemberViewNetwork result = null;
			//search our entity in the set of given member entities
			for (int j = 0; j < members.Count; j++)
			{
				DataIAllianceMemberViewNetwork memberModel = members[j];
				if (memberModel.MemberId == ownPlayerEntityId)
				{
					result = memberModel;
				}
			}

			return result;
		}
	}
}
