/*
 * Keeps chat messages in a SortedList, so they iterate in ascending order of their integer key.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.alliances.model {
    public interface IAllianceChatModel {
        SortedList<int, IAllianceChatMessageModel> Messages { get; }
    }
}
