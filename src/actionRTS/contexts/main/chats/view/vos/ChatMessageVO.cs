using com.elroria.actionRTS.contexts.main.chats.view.enums;

namespace com.elroria.actionRTS.contexts.main.chats.view.vos
{
    /// <summary>
    /// One chat line ready for display: who sent it, the sender's rank label, the text and the
    /// local time in seconds on the realtimeSinceStartup clock.
    /// </summary>
    public class ChatMessageVO
    {
        public ChatMessageType Type { get; set; }

        public string SenderName { get; set; }

        public string SenderInfo { get; set; }

        public string Text { get; set; }

        public int Timestamp { get; set; }
    }
}
