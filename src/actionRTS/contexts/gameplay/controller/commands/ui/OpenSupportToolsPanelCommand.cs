/*
 * Opens the support tools panel on the HUD layer, with costs computed from the battle log.
 */
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.contexts.gameplay.controller.commands.ui
{
    /// <summary>
    /// Opens the support tools panel on the HUD.
    /// </summary>
    public class OpenSupportToolsPanelCommand : ASupportToolsPanelCommand
    {
        [Inject]
        public OpenPanelSignal OpenPanelSignal { get; set; }

        public override void Execute()
        {
            // Properties are built at the moment of opening, so the prices match the battle log as
            // it stands then.
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier(PanelName, "Default"), CreateProperties(), PanelLayerType.HUD));
        }
    }
}
