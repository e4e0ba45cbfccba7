/*
 * Handles a back-button press by dispatching the current dialog's id through CloseDialogSignal.
 * This happens only while no navigation step is active, a dialog sits in the service's history or
 * queue, and that dialog is flagged as back-button closeable.
 */
using com.elroria.actionRTS.navigation.controller.services;
using com.elroria.actionRTS.ui.controller.services;
using com.elroria.actionRTS.ui.signals;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
    public class BackButtonPressedCommand : Command
    {
        [Inject] public CloseDialogSignal CloseDialogSignal { get; set; }
        [Inject] public OpenDialogSignal OpenDialogSignal { get; set; }
        [Inject] public IDialogService DialogService { get; set; }
        [Inject] public INavigationHandlerService NavigationHandlerService { get; set; }

        public override void Execute()
        {
            //we don't want BackButton to be closing dialog when we're ere to navigate!!!
            if (NavigationHandlerService.CurrentStep != null)
                return;

            if (DialogService.HasDialogsInHistory || DialogService.HasDialogsInQueue)
            {
                // A current dialog that is not back-closeable makes the press a no-op; no other
                // dialog is closed in its place.
                if (DialogService.CurrentDialog.BackButtonCloseable)
                {
                    CloseDialogSignal.Dispatch(DialogService.CurrentDialog.Id);
                }
            }
        }
    }
}
