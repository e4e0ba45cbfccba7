using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.ui.controller.services.impl
{
    /// <summary>
    /// Bookkeeping of dialogs. The history is the stack of open dialogs, the current dialog on top;
    /// the queue holds dialogs waiting for the history to empty.
    /// </summary>
    public class DialogService : IDialogService
    {
        private readonly List<OpenDialogVO> history = new List<OpenDialogVO>();
        private readonly List<OpenDialogVO> queue = new List<OpenDialogVO>();

        public bool HasDialogsInHistory
        {
            get { return history.Count > 0; }
        }

        public bool HasDialogsInQueue
        {
            get { return queue.Count > 0; }
        }

        public OpenDialogVO CurrentDialog
        {
            get { return history.Count > 0 ? history[history.Count - 1] : null; }
        }

        /// <summary>All open dialogs, oldest first.</summary>
        public IList<OpenDialogVO> History
        {
            get { return history.AsReadOnly(); }
        }

        public OpenDialogVO FetchNextDialog()
        {
            if (queue.Count == 0)
            {
                return null;
            }
            OpenDialogVO next = queue[0];
            queue.RemoveAt(0);
            return next;
        }

        public OpenDialogVO Get(int instanceIdentifier)
        {
            return history.Concat(queue).FirstOrDefault(vo => vo.InstanceIdentifier == instanceIdentifier);
        }

        public List<OpenDialogVO> Get(ScreenIdentifier screenIdentifier)
        {
            return history.Concat(queue).Where(vo => vo.Id == screenIdentifier).ToList();
        }

        public void Enqueue(OpenDialogVO dialogVO)
        {
            if (dialogVO != null && !queue.Contains(dialogVO))
            {
                queue.Add(dialogVO);
            }
        }

        public OpenDialogVO RemoveFromQueue(ScreenIdentifier screenIdentifier)
        {
            OpenDialogVO found = queue.FirstOrDefault(vo => vo.Id == screenIdentifier);
            if (found != null)
            {
                queue.Remove(found);
            }
            return found;
        }

        public T GetProperties<T>(int instanceIdentifier)
        {
            IScreenPropertiesVO properties = GetProperties(instanceIdentifier);
            return properties is T ? (T)properties : default(T);
        }

        public IScreenPropertiesVO GetProperties(int instanceIdentifier)
        {
            OpenDialogVO vo = Get(instanceIdentifier);
            return vo != null ? vo.Properties : null;
        }

        /// <summary>True when a dialog with this identifier is open or waiting in the queue.</summary>
        public bool IsDialogScheduled(ScreenIdentifier screenIdentifier)
        {
            return history.Concat(queue).Any(vo => vo.Id == screenIdentifier);
        }

        /// <summary>Puts the dialog on top of the open dialogs (moving it there if it is open already).</summary>
        public void SetCurrentDialog(OpenDialogVO openDialogVO)
        {
            if (openDialogVO == null)
            {
                return;
            }
            history.Remove(openDialogVO);
            queue.Remove(openDialogVO);
            history.Add(openDialogVO);
        }

        public void RemoveCurrentDialog()
        {
            if (history.Count > 0)
            {
                history.RemoveAt(history.Count - 1);
            }
        }

        public void ClearHistory()
        {
            history.Clear();
        }

        /// <summary>Empties history and queue and returns what they held, open dialogs first.</summary>
        public List<OpenDialogVO> RemoveAll()
        {
            List<OpenDialogVO> all = history.Concat(queue).ToList();
            history.Clear();
            queue.Clear();
            return all;
        }

        public void RemoveFromHistory(ScreenIdentifier screenIdentifier)
        {
            history.RemoveAll(vo => vo.Id == screenIdentifier);
        }

        /// <summary>Removes one open dialog.</summary>
        public void RemoveFromHistory(OpenDialogVO openDialogVO)
        {
            history.Remove(openDialogVO);
        }
    }
}
