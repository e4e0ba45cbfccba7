/*
 * Read-only alliance chat message: message id, integer timestamp, sender id, name and rank, the
 * text and the message type.
 */
using com.elroria.actionRTS.contexts.main.alliances.controller.enums;

namespace com.elroria.actionRTS.contexts.main.alliances.model {
    public interface IAllianceChatMessageModel {
        int MessageId { get; }
        int TimeStamp { get; }
        int PlayerId { get; }
        string PlayerName { get; }
        int PlayerRank { get; }
        string Message { get; }
        AllianceChatMessageType MessageType { get; }
    }
}
