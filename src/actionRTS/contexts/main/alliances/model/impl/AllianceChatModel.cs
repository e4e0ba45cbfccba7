/*
 * Holds chat messages in a SortedList keyed by MessageId, so indexing Values follows ascending id
 * order. The list starts empty, and the setter replaces it wholesale.
 */
using System.Collections;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.alliances.model.impl
{
    public class AllianceChatModel : IAllianceChatModel
    {
        public SortedList<int, IAllianceChatMessageModel> Messages
        {
            get { return messages; }
            set { messages = value; }
        }
        private SortedList<int, IAllianceChatMessageModel> messages = new SortedList<int, IAllianceChatMessageModel>();
    }
}
