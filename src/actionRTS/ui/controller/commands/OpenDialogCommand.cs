/*
 * Passes the signal's VO and priority to UIScreenController.OpenDialog. It refreshes a dialog
 * already shown, queues it behind open dialogs for Enqueue, or shows it at once.
 */
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.ui.controller.commands
{
    /// <summary>
    /// Runs OpenDialogSignal: shows the dialog or queues it.
    /// </summary>
    public class OpenDialogCommand : Command
    {
        [Inject]
        public UIScreenController ScreenController { get; set; }

        [Inject]
        public OpenDialogVO DialogVO { get; set; }

        [Inject]
        public DialogPriority Priority { get; set; }

        public override void Execute()
        {
            ScreenController.OpenDialog(DialogVO, Priority);
        }
    }
}
