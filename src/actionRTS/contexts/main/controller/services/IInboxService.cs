/*
 * Declares the inbox contract, which keeps message models keyed by integer id and fed from network
 * message headers and battle log views.
 */
using System.Collections.Generic;
using Gen.Com.Elroria.Rts.Mailbox;
using com.elroria.actionRTS.contexts.main.model.inbox;

namespace com.elroria.actionRTS.contexts.main.controller.services {
    public interface IInboxService {
        /// <summary>
        /// Takes a whole header list, unlike AddOrUpdateMessage, which handles a single header.
        /// </summary>
        void UpdateMessages(List<DataIMessageHeaderViewNetwork> messageHeaders);
        void AddOrUpdateMessage(DataIMessageHeaderViewNetwork messageHeader);
        void UpdateMessage(int messageId, DataIBattleLogViewNetwork battleLogView);
        void RemoveMessage(int messageId);
        IInboxMessageModel GetMessage(int messageId);
        List<IInboxMessageModel> GetAllMessages();
        List<IInboxMessageModel> GetInboxMessages();
        List<IInboxMessageModel> GetSentMessages();
        List<IInboxMessageModel> GetUnreadMessages();
    }
}
