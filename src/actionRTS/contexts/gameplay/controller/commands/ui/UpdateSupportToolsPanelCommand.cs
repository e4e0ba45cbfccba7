/*
 * Rebuilds the support tools panel's properties through CreateProperties on every run and
 * dispatches them with UpdatePanelContentSignal, addressed to the panel's "Default" screen on the
 * HUD layer.
 */
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.contexts.gameplay.controller.commands.ui
{
    /// <summary>
    /// Refreshes the open support tools panel after points or currency changed.
    /// </summary>
    public class UpdateSupportToolsPanelCommand : ASupportToolsPanelCommand
    {
        [Inject]
        public UpdatePanelContentSignal UpdatePanelContentSignal { get; set; }

        public override void Execute()
        {
            // PanelName and CreateProperties are not declared here, so they come from
            // ASupportToolsPanelCommand.
            UpdatePanelContentSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier(PanelName, "Default"), CreateProperties(), PanelLayerType.HUD));
        }
    }
}
