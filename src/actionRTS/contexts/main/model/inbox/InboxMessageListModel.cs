/*
 * Keeps inbox messages in a dictionary keyed by message id, so each id holds at most one message.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.model.inbox
{
    public class InboxMessageListModel
    {
        private readonly Dictionary<int, InboxMessageModel> messagesByIds;

        public InboxMessageListModel()
        {
            messagesByIds = new Dictionary<int, InboxMessageModel>();
        }

        /// <summary>
        /// Writing through the indexer replaces any message with the same id instead of throwing.
        /// The message must not be null, since its Id is read first.
        /// </summary>
        public void AddOrUpdateMessage(InboxMessageModel message)
        {
            messagesByIds[message.Id] = message;
        }

        /// <summary>
        /// Returns false when the id was not present.
        /// </summary>
        public bool RemoveMessage(int messageId) {
            return messagesByIds.Remove(messageId);
        }

        /// <summary>
        /// Returns a fresh copy, so callers may change the list without touching the store. Its
        /// order follows dictionary enumeration and is not guaranteed.
        /// </summary>
        public List<InboxMessageModel> GetAllMessages()
        {
            var result = new List<InboxMessageModel>(messagesByIds.Values);

            return result;
        }

        public InboxMessageModel GetMessage(int messageId) {
            InboxMessageModel result;
            if (messagesByIds.TryGetValue(messageId, out result)) {
                return result;
            }

            return null;
        }
    }
}
