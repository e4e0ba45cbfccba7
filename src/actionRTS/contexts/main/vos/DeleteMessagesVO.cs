using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Request to delete inbox messages by id.
    /// </summary>
    public class DeleteMessagesVO
    {
        public DeleteMessagesVO()
        {
            MessageIds = new List<int>();
        }

        public List<int> MessageIds { get; set; }
    }
}
