/*
 * Mutable record for one alliance chat entry, filled entirely through the constructor and read
 * through IAllianceChatMessageModel. AllianceChatService stores it under MessageId. It passes the
 * int TimeStamp to server-time conversion, and PlayerRank to the rank text lookup.
 */
using com.elroria.actionRTS.contexts.main.alliances.controller.enums;

namespace com.elroria.actionRTS.contexts.main.alliances.model.impl
{
    public class AllianceChatMessageModel : IAllianceChatMessageModel
    {
        public int MessageId { get; set; }
        public int TimeStamp { get; set; }
        public int PlayerId { get; set; }
        public string PlayerName { get; set; }
        public int PlayerRank { get; set; }
        public string Message { get; set; }
        public AllianceChatMessageType MessageType { get; set; }

        /// <summary>
        /// Parameters are positional, with message before messageType. Swapping two same-typed ints
        /// such as playerId and playerRank still compiles.
        /// </summary>
        public AllianceChatMessageModel(int messageId, int timeStamp, int playerId, string playerName, int playerRank, string message, AllianceChatMessageType messageType)
        {
            MessageId = messageId;
            TimeStamp = timeStamp;
            PlayerId = playerId;
            PlayerName = playerName;
            PlayerRank = playerRank;
            MessageType = messageType;
            Message = message;
        }
    }
}
