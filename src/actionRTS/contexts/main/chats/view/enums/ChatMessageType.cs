namespace com.elroria.actionRTS.contexts.main.chats.view.enums {
    /// <summary>
    /// Invalid equals 0, so a default value is never shown as a real message.
    /// </summary>
    public enum ChatMessageType {
        Invalid = 0,
        Own = 1,
        Other = 2,
        System = 3,
        // The names the chat service uses for Own and Other.
        OutgoingMessage = Own,
        IncomingMessage = Other,
    }
}
