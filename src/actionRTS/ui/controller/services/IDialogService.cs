/*
 * Contract for dialog bookkeeping: a queue of pending dialogs, one current dialog and a history,
 * with lookup by instance identifier or by screen identifier.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.ui.controller.services
{
    public interface IDialogService
    {
        bool HasDialogsInHistory { get; }
        bool HasDialogsInQueue { get; }

        OpenDialogVO CurrentDialog { get; }

        /// <summary>
        /// Returns the next queued dialog; HasDialogsInQueue tells whether there is one to fetch.
        /// </summary>
        OpenDialogVO FetchNextDialog();

        OpenDialogVO Get(int instanceIdentifier);

        /// <summary>
        /// Lookup by screen identifier returns a list, because several dialogs can share one screen
        /// identifier, while an instance identifier names a single dialog.
        /// </summary>
        List<OpenDialogVO> Get(ScreenIdentifier screenIdentifier);

        void Enqueue(OpenDialogVO dialogVO);

        OpenDialogVO RemoveFromQueue(ScreenIdentifier screenIdentifier);

        T GetProperties<T>(int instanceIdentifier);

        IScreenPropertiesVO GetProperties(int instanceIdentifier);

        bool IsDialogScheduled(ScreenIdentifier screenIdentifier);

        void SetCurrentDialog(OpenDialogVO openDialogVO);
        void RemoveCurrentDialog();

        void ClearHistory();
        List<OpenDialogVO> RemoveAll();
        void RemoveFromHistory(ScreenIdentifier screenIdentifier);
    }
}
