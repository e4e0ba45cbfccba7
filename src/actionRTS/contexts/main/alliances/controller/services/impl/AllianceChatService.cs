/*
 * Stores the alliance chat history and turns stored messages into chat view objects. The history
 * lives in an AllianceChatModel keyed by MessageId, created on first use. FirstSyncChatMessages
 * replaces the whole history and zeroes the unseen counter. AddNewMessage appends one message and
 * raises the counter, and CleanUpUnseenMessages zeroes it. CreateChatMessage uses the injected
 * player, alliance and server-time services to build a ChatMessageVO. GetMessages returns a fresh
 * list in ascending MessageId order.
 */
using System.Collections;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.alliances.controller.enums;
using com.elroria.actionRTS.contexts.main.alliances.model;
using com.elroria.actionRTS.contexts.main.alliances.model.impl;
using com.elroria.actionRTS.contexts.main.chats.view.enums;
using com.elroria.actionRTS.contexts.main.chats.view.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.gameEntity.model;
using Core.Localization;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.services.impl
{
    public class AllianceChatService : IAllianceChatService
    {
        [Inject]
        public IAllianceService AllianceService { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IServerTimeService ServerTimeService { get; set; }

        /// <summary>
        /// Stays null until AddNewMessage or FirstSyncChatMessages runs, so GetMessages must handle
        /// a missing model.
        /// </summary>
        private AllianceChatModel AllianceChatModel;
        /// <summary>
        /// Counts AddNewMessage calls since the last CleanUpUnseenMessages or
        /// FirstSyncChatMessages, whoever sent the message.
        /// </summary>
        private int UnseenMessagesCount;

        public void AddNewMessage(IAllianceChatMessageModel message)
        {
            // The counter goes up before the insert. If MessageId is already stored,
            // SortedList.Add throws ArgumentException, but this increment has already happened.
            UnseenMessagesCount++;
            if (AllianceChatModel == null) AllianceChatModel = new AllianceChatModel();
            AllianceChatModel.Messages.Add(message.MessageId, message);
        }

        public void CleanUpUnseenMessages()
        {
            UnseenMessagesCount = 0;
        }

        public ChatMessageVO CreateChatMessage(IAllianceChatMessageModel model)
        {
            //Check message type
            var ownPlayer = GameEntityService.GetOwnPlayer();
            // Without an own player the id falls back to 0, so only a user message with PlayerId 0
            // would then count as outgoing.
            var ownPlayerId = ownPlayer != null ? ownPlayer.GameEntityToken.EntityId : 0;
            ChatMessageType messageType;
            // Only user messages get a direction from the sender id; every other message type is
            // shown as a system message.
            if (model.MessageType == AllianceChatMessageType.UserMessage)
            {
                messageType = model.PlayerId == ownPlayerId ? ChatMessageType.OutgoingMessage : ChatMessageType.IncomingMessage;
            }
            else
            {
                messageType = ChatMessageType.System;
            }

            //Localize rank
            var playerRank = AllianceService.GetRankTextId(model.PlayerRank);
            // For example, a rank whose Rank value is 2 yields "alliance_basic_memberRank_2",
            // which is lowercased before lookup. An unknown rank id gives an empty text id, so
            // SenderInfo stays empty.
            var localizedRank = !string.IsNullOrEmpty(playerRank) ? Localize.Text(playerRank.ToLower()) : string.Empty;

            //Create message depending on the type
            string message;
            // The five membership events get localized text with {PLAYERNAME} replaced by the
            // sender's name. UserMessage and any other type show the raw Message text.
            switch (model.MessageType)
            {
                case AllianceChatMessageType.Demoted:
                    message = Localize.Text("alliance_feature_chat_systemMessage_demoted".ToLower(), new Hashtable { { "{PLAYERNAME}", model.PlayerName } });
                    break;
                case AllianceChatMessageType.Joined:
                    message = Localize.Text("alliance_feature_chat_systemMessage_joined".ToLower(), new Hashtable { { "{PLAYERNAME}", model.PlayerName } });
                    break;
                case AllianceChatMessageType.Promoted:
                    message = Localize.Text("alliance_feature_chat_systemMessage_promoted".ToLower(), new Hashtable { { "{PLAYERNAME}", model.PlayerName } });
                    break;
                case AllianceChatMessageType.Kicked:
                    message = Localize.Text("alliance_feature_chat_systemMessage_kicked".ToLower(), new Hashtable { { "{PLAYERNAME}", model.PlayerName } });
                    break;
                case AllianceChatMessageType.Left:
                    message = Localize.Text("alliance_feature_chat_systemMessage_left".ToLower(), new Hashtable { { "{PLAYERNAME}", model.PlayerName } });
                    break;
                default:
                    message = model.Message;
                    break;
            }

            //Convert timestamp
		    var messageTimestamp = ServerTimeService.ConvertToLocalTime(model.TimeStamp);
            // System messages get an empty SenderName, but SenderInfo still carries the localized
            // rank.
            return new ChatMessageVO
            {
                Type = messageType,
                SenderName = messageType == ChatMessageType.System ? string.Empty : model.PlayerName,
                SenderInfo = localizedRank,
                Text = message,
                Timestamp = messageTimestamp,
            };
        }

        /// <summary>
        /// Clears the history before refilling it, so earlier messages that are not in the list are
        /// dropped. A duplicate MessageId in the list makes Add throw partway through, before the
        /// counter is reset.
        /// </summary>
        public void FirstSyncChatMessages(List<IAllianceChatMessageModel> messages)
        {
            if (AllianceChatModel == null) AllianceChatModel = new AllianceChatModel();
            AllianceChatModel.Messages.Clear();
            for (int i = 0; i < messages.Count; i++)
            {
                IAllianceChatMessageModel message = messages[i];
                AllianceChatModel.Messages.Add(message.MessageId, message);
            }
            UnseenMessagesCount = 0;
        }

        public IList<IAllianceChatMessageModel> GetMessages()
        {
            var list = new List<IAllianceChatMessageModel>();
            if (AllianceChatModel != null)
            {
                // SortedList.Values is ordered by key, so the copy runs from the lowest MessageId
                // to the highest.
                for (int i = 0; i < AllianceChatModel.Messages.Values.Count; i++)
                {
                    list.Add(AllianceChatModel.Messages.Values[i]);
                }
            }

            return list;
        }

        public int GetNumberOfUnseenMessages()
        {
            return UnseenMessagesCount;
        }
    }
}
