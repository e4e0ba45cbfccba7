/*
 * Opens the gameplay HUD for a battle: the unit panel, the HUD panel and a popover panel, plus the
 * resources and support tool panels when the battle is not a replay. Replay mode is read once from
 * the battle service. In a replay the unit panel becomes a disabled, full-width view, and the
 * attacker's name and level come from the replay data stored in the scene parameters. Panels are
 * opened through OpenPanelSignal and the panel-specific signals, in the order the calls appear.
 */
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.signals.ui;
using com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.main.model.network;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;

using strange.extensions.command.impl;

using com.elroria.actionRTS.tutorial.controller.services;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    public class ShowUICommand : Command
    {
        [Inject]
        public IBattleService BattleService { get; set; }

        [Inject]
        public OpenPanelSignal OpenPanelSignal { get; set; }

        [Inject]
        public OpenResourcesPanelSignal OpenResourcesPanelSignal { get; set; }

        [Inject]
        public OpenSupportToolsPanelSignal OpenSupportToolsPanelSignal { get; set; }

        [Inject]
        public GameplayUIVO Params { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public ITutorialService TutorialService { get; set; }

        [Inject]
        public ISceneModel SceneModel { get; set; }

        public override void Execute()
        {
            var isReplay = BattleService.IsReplayBattle;

            // In a replay the cancel button is always hidden, units are disabled and the panel
            // spans the full width; otherwise only the caller's HideCancelButton flag applies.
            OpenPanelSignal.Dispatch(new OpenPanelVO(
                new ScreenIdentifier("UnitPanel", "Default"),
                new UnitPanelPropertiesVO()
                {
                    Units = BattleService.GetPlayerUnits(),
                    HideCancelButton = Params.HideCancelButton || isReplay,
                    AreUnitsDisabled = isReplay,
                    UsesFullWidth = isReplay
                },
                PanelLayerType.HUD));

            // The speed button stays hidden until the tutorial is finished. The attacker fields
            // start empty and are filled only for replays.
            var hudProps = new HudPanelPropertiesVO
            {
                NumberOfStarsCollected = BattleService.GetNumberOfStarsCollected(),
                Type = BattleService.BattleModel.Type,
                Difficulty = BattleService.BattleModel.Difficulty,
                HideRetreatButton = Params.HideRetreatButton,
                AttackerName = string.Empty,
                AttackerLevel = 0,
                HideSpeedButton = !TutorialService.TutorialFinished()
            };

            if (isReplay)
            {
                // Expects the scene parameters to hold a ReplayData under the REPLAY_DATA key
                // whenever the battle is a replay.
                ReplayData replayData = (ReplayData)SceneModel.Params["REPLAY_DATA"];
                hudProps.AttackerName = replayData.BattleInitData.playerName;
                hudProps.AttackerLevel = replayData.BattleInitData.playerLevel;
            }

            OpenPanelSignal.Dispatch(new OpenPanelVO(
                new ScreenIdentifier("HudPanel", "Default"),
                hudProps,
                PanelLayerType.HUD));

            if (!isReplay)
            {
                // The help button is shown only in a non-PvP battle whose saga map level belongs
                // to the one chapter id compared here; every other battle hides it.
                OpenResourcesPanelSignal.Dispatch(new ResourcePanelVO
                {
                    HideHelpButton = BattleService.IsPvpBattle || BattleService.IsReplayBattle ||
                    !(StaticDataService.GetSagaMapChapterIdForSagaMapLevel(BattleService.BattleModel.SagaMapLevelId) == 114000001)
                });

                OpenSupportToolsPanelSignal.Dispatch();
            }

            OpenPanelSignal.Dispatch(new OpenPanelVO(
                new ScreenIdentifier("PopoverPanel", "Default"),
                PanelLayerType.Foreground));
        }
    }
}
