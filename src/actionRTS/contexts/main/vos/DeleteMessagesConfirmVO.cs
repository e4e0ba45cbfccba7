using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Answer to a delete request: the ids the server actually deleted.
    /// </summary>
    public class DeleteMessagesConfirmVO
    {
        public DeleteMessagesConfirmVO()
        {
            MessageIds = new List<int>();
        }

        public List<int> MessageIds { get; set; }
    }
}
