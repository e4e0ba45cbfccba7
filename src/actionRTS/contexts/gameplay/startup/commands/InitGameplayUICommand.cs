using com.elroria.actionRTS.commons.ui.constants;
using com.elroria.actionRTS.contexts.gameplay.signals;
using com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.gameplay.startup.commands
{
    /// <summary>
    /// Opens the panels a battle needs from the start, and the HUD itself (unit, HUD and support
    /// tool panels, ShowUISignal) unless the scene was started with HIDE_UI, whose navigation
    /// shows it later.
    /// </summary>
    public class InitGameplayUICommand : Command
    {
        [Inject]
        public OpenPanelSignal OpenPanelSignal { get; set; }

        [Inject]
        public ShowUISignal ShowUISignal { get; set; }

        [Inject]
        public ISceneModel SceneModel { get; set; }

        public override void Execute()
        {
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier(PanelConstants.GameplayWeatherEffectsPanel, "Default"), PanelLayerType.World));
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier(PanelConstants.FloatingNumbersPanel, "Default"), PanelLayerType.Foreground));

            object hideUI;
            if (SceneModel.Params == null || !SceneModel.Params.TryGetValue(SceneModelParams.HIDE_UI, out hideUI) || !(bool)hideUI)
            {
                ShowUISignal.Dispatch(new GameplayUIVO());
            }
        }
    }
}
