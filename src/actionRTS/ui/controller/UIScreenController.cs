/*
 * Drives the screen views from two bookkeeping services. A dialog or panel is recorded in its
 * service before ScreenViewFactory is asked for its view, and the factory's callback checks the
 * service again. So a screen closed while its asset loads has its new view destroyed instead of
 * confirmed. Dialogs form a stack with a waiting queue in IDialogService, and closing the front
 * one hands control to OnFrontDialogClosed, which restores the one below, dequeues the next or
 * reports that none is left.
 */
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.commons.ui.constants;
using com.elroria.actionRTS.ui.controller.services;
using com.elroria.actionRTS.ui.controller.signals;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.view;
using com.elroria.actionRTS.ui.view.views;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.ui.controller
{
    /// <summary>
    /// Opens and closes dialogs and panels: keeps the dialog and panel services up to date, creates
    /// and destroys the views and sends the confirm signals.
    /// Dialogs: one dialog is in front (the current one); Enqueue waits until no dialog is open,
    /// ForceForeground opens on top of the open ones. When the front dialog closes, the one below
    /// it is restored, else the next queued dialog opens, else AllDialogClosedSignal is sent.
    /// Panels: one per identifier; opening an open panel updates it.
    /// </summary>
    public class UIScreenController
    {
        [Inject]
        public IDialogService DialogService { get; set; }

        [Inject]
        public IPanelService PanelService { get; set; }

        [Inject]
        public OpenDialogConfirmSignal OpenDialogConfirmSignal { get; set; }

        [Inject]
        public OpenQuestDialogConfirmSignal OpenQuestDialogConfirmSignal { get; set; }

        [Inject]
        public AllDialogClosedSignal AllDialogClosedSignal { get; set; }

        [Inject]
        public OpenPanelConfirmSignal OpenPanelConfirmSignal { get; set; }

        [Inject]
        public ClosePanelConfirmSignal ClosePanelConfirmSignal { get; set; }

        [Inject]
        public UpdatePanelConfirmSignal UpdatePanelConfirmSignal { get; set; }

        #region Dialogs

        /// <summary>
        /// An identifier that already has a view is refreshed in place: the new VO's contents go
        /// into the shown VO, which keeps its view and its place in the stack. A dialog without a
        /// view is queued only for Enqueue while some dialog is open; any other case opens it at
        /// once.
        /// </summary>
        public void OpenDialog(OpenDialogVO dialogVO, DialogPriority priority)
        {
            if (dialogVO == null)
            {
                return;
            }

            // Opening a dialog that is shown already (the same VO or identifier) only refreshes it.
            OpenDialogVO shown = dialogVO.View == null ? DialogService.Get(dialogVO.Id).FirstOrDefault(vo => vo.View != null) : null;
            if (shown != null)
            {
                shown.ReplaceContents(dialogVO);
                dialogVO = shown;
            }
            if (dialogVO.View != null)
            {
                // The check leaves a dialog already on top where it is; SetCurrentDialog takes the
                // VO out of the stack and queue before adding it on top, so it is never held
                // twice.
                if (priority == DialogPriority.ForceForeground && DialogService.CurrentDialog != dialogVO)
                {
                    DialogService.SetCurrentDialog(dialogVO);
                    dialogVO.View.transform.SetAsLastSibling();
                }
                dialogVO.View.NotifyPropertiesChanged();
                return;
            }

            // Enqueue with an empty stack falls through and shows the dialog at once; the queue
            // itself is drained only by OnFrontDialogClosed.
            if (priority == DialogPriority.Enqueue && DialogService.HasDialogsInHistory)
            {
                DialogService.Enqueue(dialogVO);
                return;
            }

            ShowDialog(dialogVO);
        }

        /// <summary>
        /// Closes the open dialogs with this identifier; when none is open, drops a queued one.
        /// </summary>
        public void CloseDialog(ScreenIdentifier screenIdentifier)
        {
            // Get covers open and queued dialogs, so the matches can hold both; open ones are
            // closed and queued ones with the same identifier stay queued.
            List<OpenDialogVO> matches = DialogService.Get(screenIdentifier);
            if (matches == null || matches.Count == 0)
            {
                return;
            }

            // Recorded before removal: if the front dialog is among those closed, CurrentDialog
            // changes and the one below it, or the queue, takes over.
            OpenDialogVO front = DialogService.CurrentDialog;
            List<OpenDialogVO> open = matches.Where(IsOpen).ToList();
            if (open.Count == 0)
            {
                DialogService.RemoveFromQueue(screenIdentifier);
                return;
            }

            // Removal comes before Destroy. A dialog still loading has no view yet, so Destroy
            // does nothing for it, and OnDialogViewCreated, no longer finding it, destroys the
            // view when it arrives.
            DialogService.RemoveFromHistory(screenIdentifier);
            foreach (OpenDialogVO vo in open)
            {
                ScreenViewFactory.Destroy(vo);
            }

            if (DialogService.CurrentDialog != front)
            {
                OnFrontDialogClosed();
            }
        }

        public void CloseAllDialogs()
        {
            // History and queue are emptied first, open dialogs before queued ones.
            // AllDialogClosedSignal follows only when at least one view existed, so not when the
            // only dialog was still loading.
            List<OpenDialogVO> removed = DialogService.RemoveAll();
            bool hadOpenDialogs = false;
            foreach (OpenDialogVO vo in removed)
            {
                hadOpenDialogs |= vo.View != null;
                ScreenViewFactory.Destroy(vo);
            }
            if (hadOpenDialogs)
            {
                AllDialogClosedSignal.Dispatch();
            }
        }

        /// <summary>
        /// The current dialog counts as open even before its view exists, since ShowDialog makes it
        /// current before its asset has loaded.
        /// </summary>
        private bool IsOpen(OpenDialogVO vo)
        {
            return vo.View != null || vo == DialogService.CurrentDialog;
        }

        private void ShowDialog(OpenDialogVO dialogVO)
        {
            // Made current before the view is requested, so it already blocks Enqueue and can be
            // closed while loading; the callback may run at once (no asset provider) or later.
            DialogService.SetCurrentDialog(dialogVO);
            ScreenViewFactory.Create(dialogVO, ScreenLayers.DialogLayer, view => OnDialogViewCreated(dialogVO, view));
        }

        private void OnDialogViewCreated(OpenDialogVO dialogVO, ScreenView view)
        {
            // Looked up by instance, not identifier, over open and queued dialogs: null means this
            // very VO was removed meanwhile, even if another dialog with the same identifier is
            // open.
            OpenDialogVO kept = DialogService.Get(dialogVO.InstanceIdentifier);
            if (view == null)
            {
                // Nothing to show: forget the dialog as if it had been closed.
                if (kept != null)
                {
                    bool wasFront = DialogService.CurrentDialog == dialogVO;
                    // This removes every open dialog with this identifier, not only this VO.
                    DialogService.RemoveFromHistory(dialogVO.Id);
                    if (wasFront)
                    {
                        OnFrontDialogClosed();
                    }
                }
                return;
            }
            if (kept == null)
            {
                // Closed while its asset was loading.
                ScreenViewFactory.Destroy(dialogVO);
                return;
            }

            OpenDialogConfirmSignal.Dispatch(dialogVO);
            // The quest dialog gets this extra signal after the general one.
            if (dialogVO.Id.AssetId == DialogConstants.QuestDialog)
            {
                OpenQuestDialogConfirmSignal.Dispatch();
            }
        }

        private void OnFrontDialogClosed()
        {
            // CurrentDialog is now the dialog that was below the closed one; if its view is not a
            // DialogScreenView or has not loaded, it is left as it is.
            OpenDialogVO front = DialogService.CurrentDialog;
            if (front != null)
            {
                DialogScreenView view = front.View as DialogScreenView;
                if (view != null)
                {
                    view.NotifyRestored();
                }
                return;
            }

            // The queue advances only once the stack is empty, one dialog at a time in
            // first-queued order.
            OpenDialogVO next = DialogService.FetchNextDialog();
            if (next != null)
            {
                ShowDialog(next);
                return;
            }

            AllDialogClosedSignal.Dispatch();
        }

        #endregion

        #region Panels

        /// <summary>
        /// The panel is added to the service before its view loads, so a ClosePanel during loading
        /// is seen by OnPanelViewCreated.
        /// </summary>
        public void OpenPanel(OpenPanelVO panelVO)
        {
            if (panelVO == null)
            {
                return;
            }

            if (PanelService.Contains(panelVO.Id))
            {
                UpdatePanel(panelVO);
                return;
            }

            PanelService.Add(panelVO);
            ScreenViewFactory.Create(panelVO, ScreenLayers.GetLayer(panelVO.Layer), view => OnPanelViewCreated(panelVO, view));
        }

        /// <summary>Replaces the contents of the open panel with the VO's identifier.</summary>
        public void UpdatePanel(OpenPanelVO panelVO)
        {
            if (panelVO == null || !PanelService.Contains(panelVO.Id))
            {
                return;
            }
            // The new contents are copied into the kept VO, which the view holds; the signal
            // carries the VO passed in, not the kept one.
            PanelService.ReplaceContents(panelVO);
            UpdatePanelConfirmSignal.Dispatch(panelVO);
        }

        public void ClosePanel(ScreenIdentifier screenIdentifier)
        {
            // A panel still loading has no view, so Destroy does nothing yet and the confirm is
            // still sent; its view is destroyed when it arrives.
            OpenPanelVO removed = PanelService.Remove(screenIdentifier);
            if (removed != null)
            {
                ScreenViewFactory.Destroy(removed);
                ClosePanelConfirmSignal.Dispatch(removed);
            }
        }

        public void CloseAllPanels()
        {
            foreach (OpenPanelVO removed in PanelService.RemoveAll())
            {
                ScreenViewFactory.Destroy(removed);
                ClosePanelConfirmSignal.Dispatch(removed);
            }
        }

        private void OnPanelViewCreated(OpenPanelVO panelVO, ScreenView view)
        {
            // Compared by reference: after a close and a reopen with a new VO during loading, the
            // old callback sees another VO and destroys its own view.
            bool kept = PanelService.Get(panelVO.Id) == panelVO;
            if (view == null)
            {
                if (kept)
                {
                    PanelService.Remove(panelVO.Id);
                }
                return;
            }
            if (!kept)
            {
                // Closed (or replaced) while its asset was loading.
                ScreenViewFactory.Destroy(panelVO);
                return;
            }

            // OnOpened, when set, runs after the confirm signal and receives the panel's
            // identifier.
            OpenPanelConfirmSignal.Dispatch(panelVO);
            if (panelVO.OnOpened != null)
            {
                panelVO.OnOpened(panelVO.Id);
            }
        }

        #endregion
    }
}
