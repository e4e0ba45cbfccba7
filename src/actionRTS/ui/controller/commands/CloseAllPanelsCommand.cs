/*
 * Forwards CloseAllPanelsSignal to UIScreenController.CloseAllPanels, which destroys each panel
 * and confirms each closing.
 */
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.ui.controller.commands
{
    /// <summary>
    /// Runs CloseAllPanelsSignal.
    /// </summary>
    public class CloseAllPanelsCommand : Command
    {
        [Inject]
        public UIScreenController ScreenController { get; set; }

        public override void Execute()
        {
            ScreenController.CloseAllPanels();
        }
    }
}
