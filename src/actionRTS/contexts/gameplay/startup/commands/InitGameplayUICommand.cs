using com.elroria.actionRTS.commons.ui.constants;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.signals;
using com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.tutorial.controller.services;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.gameplay.startup.commands
{
    /// <summary>
    /// Opens the panels a battle needs from the start; the HUD itself (unit, HUD and support tool
    /// panels) opens through ShowUISignal: here, unless the tutorial's chapter plays this battle, whose navigation shows
    /// it when it reaches that step.
    /// </summary>
    public class InitGameplayUICommand : Command
    {
        [Inject]
        public OpenPanelSignal OpenPanelSignal { get; set; }

        [Inject]
        public ShowUISignal ShowUISignal { get; set; }

        [Inject]
        public ITutorialService TutorialService { get; set; }

        public override void Execute()
        {
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier(PanelConstants.GameplayWeatherEffectsPanel, "Default"), PanelLayerType.World));
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier(PanelConstants.FloatingNumbersPanel, "Default"), PanelLayerType.Foreground));
            if (TutorialService.TutorialFinished() || TutorialService.SceneForCurrentChapter() != SceneEnum.Gameplay)
            {
                ShowUISignal.Dispatch(new GameplayUIVO());
            }
        }
    }
}
