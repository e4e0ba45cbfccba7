/*
 * Kinds of alliance chat entry: a user message or a membership event, with None as the default
 * value 0.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.controller.enums {
    public enum AllianceChatMessageType {
        None,
        UserMessage,
        Promoted,
        Demoted,
        Kicked,
        Joined,
        Left
    }
}
