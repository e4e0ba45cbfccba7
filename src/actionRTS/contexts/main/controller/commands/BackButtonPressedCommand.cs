namespace com.elroria.actionRTS.contexts.main.controller.commands
{
    using System.Collections.Generic;
    using com.elroria.actionRTS.commons.ui.vos;
    using com.elroria.actionRTS.navigation.controller.services;
    using com.elroria.actionRTS.ui;
    using com.elroria.actionRTS.ui.controller.services;
    using com.elroria.actionRTS.ui.enums;
    using com.elroria.actionRTS.ui.signals;
    using com.elroria.actionRTS.ui.vos;
    using strange.extensions.command.impl;
    using UnityEngine;

    /// <summary>
    /// Called when the user presses the system back button.
    /// </summary>
    public class BackButtonPressedCommand : Command
    {
        [Inject]
        public CloseDialogSignal CloseDialogSignal { get; set; }

        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        [Inject]
        public IDialogService DialogService { get; set; }

        [Inject]
        public INavigationHandlerService NavigationHandlerService { get; set; }

        /// <summary>
        /// Back presses are ignored during a navigation step, close a closable dialog, or ask to
        /// quit when no dialog is open.
        /// </summary>
        public override void Execute()
        {
            // ignore back presses while navigation step is running, as some back buttons might close dialogs where we need the context (e.g. shop dialog to start the shop steps)
            if (this.NavigationHandlerService.CurrentStep != null)
            {
                return;
            }

            // A dialog that is not back-button closable swallows the press without any effect.
            if (this.DialogService.CurrentDialog != null)
            {
                // If there is a current dialog, test if it is back button closable -> If yes, close it
                if (this.DialogService.CurrentDialog.BackButtonCloseable)
                {
                    // as we do not want to show an empty screen, do not close the dialog when no dialogs are in the history or queue
                    if (this.DialogService.HasDialogsInHistory || this.DialogService.HasDialogsInQueue)
                    {
                        this.CloseDialogSignal.Dispatch(this.DialogService.CurrentDialog.Id);
                    }
                }
            }
            else
            {

                // "No" is listed first and only closes the dialog; only "Yes" quits the
                // application.
                this.OpenDialogSignal.Dispatch(
                    new OpenDialogVO(new ScreenIdentifier("ConfirmationDialog", "Default"),
                    new ConfirmationDialogPropertiesVO("alert_leaveGame_dialog_title", "alert_leaveGame_dialog_text", new List<ConfirmationButtonVO>()
                    {
					new ConfirmationButtonVO("generic_button_no", true, null),
                        new ConfirmationButtonVO("generic_button_yes", false, delegate()
                        {
                            Application.Quit();
                        }),
                    })),
                    DialogPriority.ForceForeground);

            }
        }
    }
}
