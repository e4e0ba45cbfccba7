/*
 * Forwards CloseAllDialogsSignal to UIScreenController.CloseAllDialogs, which destroys open and
 * queued dialogs alike.
 */
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.ui.controller.commands
{
    /// <summary>
    /// Runs CloseAllDialogsSignal.
    /// </summary>
    public class CloseAllDialogsCommand : Command
    {
        [Inject]
        public UIScreenController ScreenController { get; set; }

        public override void Execute()
        {
            ScreenController.CloseAllDialogs();
        }
    }
}
