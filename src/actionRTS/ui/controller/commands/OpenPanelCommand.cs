using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.ui.controller.commands
{
    /// <summary>
    /// Runs OpenPanelSignal: shows the panel, or updates it when it is open.
    /// </summary>
    public class OpenPanelCommand : Command
    {
        [Inject]
        public UIScreenController ScreenController { get; set; }

        [Inject]
        public OpenPanelVO PanelVO { get; set; }

        public override void Execute()
        {
            ScreenController.OpenPanel(PanelVO);
        }
    }
}
