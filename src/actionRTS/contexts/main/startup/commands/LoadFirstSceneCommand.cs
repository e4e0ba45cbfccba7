/*
 * Picks and loads the first scene after startup. If a Google Play connection is stored, the Google
 * sign-in signal is dispatched first. After that, a tutorial scene for the current chapter wins,
 * then an unfinished battle is resumed or restarted in Gameplay, and otherwise the login state
 * chooses the scene. Each branch dispatches LoadSceneSignal once and returns, passing a dictionary
 * keyed by upper-case strings.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.tutorial.controller.services;
using com.elroria.dallaBex;
using com.elroria.environment.environments;
using com.elroria.gameEntity.model;
using com.elroria.actionRTS.assetbundle.services.impl;
using com.elroria.actionRTS.balancing.gen.vos.serializable;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.ggLog;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
    public class LoadFirstSceneCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public LoadSceneSignal LoadSceneSignal { get; set; }

        [Inject]
        public IBattleLogService BattleLogService { get; set; }

        [Inject]
        public ITutorialService TutorialService { get; set; }

        [Inject]
        public IDallaBex DallaBex { get; set; }

        [Inject]
        public BalancingModel BalancingModel { get; set; }

        [Inject]
        public IUserPrefsService UserPrefsService { get; set; }

        [Inject]
        public GoogleGameServiceAuthenticateSignal GoogleGameServiceLoginSignal { get; set; }

        public override void Execute()
        {
            if (UserPrefsService.IsPlayerConnectedToGooglePlayService)
            {
                GoogleGameServiceLoginSignal.Dispatch();
            }

            // Starts empty, so the SagaMap and BaseManagement branches load without parameters.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            var tutorialScene = TutorialService.SceneForCurrentChapter();
            if (tutorialScene != SceneEnum.None)
            {
                // setup scene for tutorial and stop executing here
                parameters = TutorialService.SceneParametersForCurrentChapter();
                LoadSceneSignal.Dispatch(tutorialScene, parameters, true);
                return;
            }

            var unfinishedBattle = this.BattleLogService.GetUnfinishedBattleID();

            // A battle record only counts when its id is positive; a null result or an id of zero
            // falls through to the normal scene choice.
            if (unfinishedBattle != null && unfinishedBattle.BattleId > 0)
            {
                if (!unfinishedBattle.ResetForTeaching)
                {
                    // Resumes the logged battle by its id.
                    parameters["BATTLE_ID"] = unfinishedBattle.BattleId;
                }
                else
                {
                    // A battle marked for reset is deleted from the log and restarted from its
                    // saga map level and difficulty instead of being resumed.
                    BattleLogService.RemoveBattle(unfinishedBattle.BattleId);
                    parameters["SAGAMAP_LEVEL_ID"] = unfinishedBattle.SagaMapLevelId;
                    parameters["BATTLE_DIFFICULTY"] = (BattleDifficulty)unfinishedBattle.Difficulty;
                    SagamaplevelItemNodeVO saga = BalancingModel.GetItemVO<SagamaplevelItemNodeVO>(unfinishedBattle.SagaMapLevelId);
                    // Difficulty doubles as an index into the level's Difficultys array, so it
                    // must be in range for that level's balancing data; for example, difficulty 1
                    // reads the second entry's map id.
                    int mapId = saga.Difficultys[unfinishedBattle.Difficulty].MapId;
                    parameters["MAP_ID"] = mapId;
                }

                parameters["ALLOWED_UNIT_AMOUNT"] = unfinishedBattle.AllowedUnitAmount;
                // A zero or negative layout id leaves MAP_LAYOUT_ID out of the parameters.
                if (unfinishedBattle.PvpMapLayoutId > 0)
                {
                    parameters["MAP_LAYOUT_ID"] = unfinishedBattle.PvpMapLayoutId;
                }

                parameters["BATTLE_TYPE"] = (BattleType) unfinishedBattle.BattleType;

                // The battle's asset setting is applied before the Gameplay scene load is
                // dispatched.
                AssetSettingService.Instance.SetCurrentSetting(unfinishedBattle.SettingName);

                var scene = SceneEnum.Gameplay;
                LoadSceneSignal.Dispatch(scene, parameters, true);
                return;
            }

            // When logged out, only SagaMap is dispatched; otherwise BaseManagement is dispatched.
            if (!DallaBex.IsLoggedIn())
            {
                LoadSceneSignal.Dispatch(SceneEnum.SagaMap, parameters, true);
                return;
            }

            LoadSceneSignal.Dispatch(SceneEnum.BaseManagement, parameters, true);
        }
    }
}
