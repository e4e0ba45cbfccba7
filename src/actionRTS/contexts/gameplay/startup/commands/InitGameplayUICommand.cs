using com.elroria.actionRTS.commons.ui.constants;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.gameplay.startup.commands
{
    /// <summary>
    /// Opens the panels a battle needs from the start; the HUD itself (unit, HUD and support tool
    /// panels) opens later through ShowUISignal, when the scene's navigation reaches it.
    /// </summary>
    public class InitGameplayUICommand : Command
    {
        [Inject]
        public OpenPanelSignal OpenPanelSignal { get; set; }

        public override void Execute()
        {
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier(PanelConstants.GameplayWeatherEffectsPanel, "Default"), PanelLayerType.World));
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier(PanelConstants.FloatingNumbersPanel, "Default"), PanelLayerType.Foreground));
        }
    }
}
