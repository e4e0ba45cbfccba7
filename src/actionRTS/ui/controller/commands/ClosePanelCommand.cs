/*
 * Passes the signal's ScreenIdentifier to UIScreenController.ClosePanel; no confirm is sent when
 * no panel with it is kept.
 */
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.ui.controller.commands
{
    /// <summary>
    /// Runs ClosePanelSignal.
    /// </summary>
    public class ClosePanelCommand : Command
    {
        [Inject]
        public UIScreenController ScreenController { get; set; }

        [Inject]
        public ScreenIdentifier ScreenIdentifier { get; set; }

        public override void Execute()
        {
            ScreenController.ClosePanel(ScreenIdentifier);
        }
    }
}
