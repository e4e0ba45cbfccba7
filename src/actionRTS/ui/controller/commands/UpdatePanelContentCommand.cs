/*
 * Passes the signal's VO to UIScreenController.UpdatePanel, which copies its contents into the
 * kept panel and does nothing when none is kept.
 */
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.ui.controller.commands
{
    /// <summary>
    /// Runs UpdatePanelContentSignal.
    /// </summary>
    public class UpdatePanelContentCommand : Command
    {
        [Inject]
        public UIScreenController ScreenController { get; set; }

        [Inject]
        public OpenPanelVO PanelVO { get; set; }

        public override void Execute()
        {
            ScreenController.UpdatePanel(PanelVO);
        }
    }
}
