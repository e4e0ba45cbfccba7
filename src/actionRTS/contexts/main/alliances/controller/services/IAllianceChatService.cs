/*
 * Alliance chat contract with an initial bulk sync, single message adds, a read of all messages,
 * an unseen message count and its clean-up, and conversion of a message model to a view
 * ChatMessageVO.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.alliances.model;
using com.elroria.actionRTS.contexts.main.chats.view.vos;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.services {
    public interface IAllianceChatService {
        void AddNewMessage(IAllianceChatMessageModel message);
        void CleanUpUnseenMessages();
        ChatMessageVO CreateChatMessage(IAllianceChatMessageModel model);
        void FirstSyncChatMessages(List<IAllianceChatMessageModel> messages);
        IList<IAllianceChatMessageModel> GetMessages();
        int GetNumberOfUnseenMessages();
    }
}
