/*
 * Passes the signal's ScreenIdentifier, injected by type, to UIScreenController.CloseDialog, which
 * closes the open dialogs with it or else drops one queued dialog.
 */
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.ui.controller.commands
{
    /// <summary>
    /// Runs CloseDialogSignal.
    /// </summary>
    public class CloseDialogCommand : Command
    {
        [Inject]
        public UIScreenController ScreenController { get; set; }

        [Inject]
        public ScreenIdentifier ScreenIdentifier { get; set; }

        public override void Execute()
        {
            ScreenController.CloseDialog(ScreenIdentifier);
        }
    }
}
