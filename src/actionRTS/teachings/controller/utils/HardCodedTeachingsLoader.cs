/*
 * Builds the in-code list of TeachingModel objects, each pairing a numeric ID with the game events
 * in Triggers and a set of precondition validators. LoadTeachings walks every HardCodedTeachingIDs
 * value, drops those whose integer value is in the skip list, and hands the rest to
 * CreateTeachings. CreateTeachings switches on the value and calls one or two CreateTeaching
 * methods, which all append to the same list. Every validator is built from the injected services
 * and models, so the [Inject] properties must be set before LoadTeachings runs. Some enum values
 * yield no model, and AirStrike and HeavyTankBuilding_2 each yield two models that share an ID but
 * differ in triggers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.teachings.model;
using com.elroria.actionRTS.navigation.model;
using com.elroria.actionRTS.ui.controller.services;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.main.model.sagaMap;
using com.elroria.actionRTS.teachings.controller.services;
using com.elroria.actionRTS.teachings.controller.preconditions;
using com.elroria.actionRTS.teachings.enums;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.ui;

namespace com.elroria.actionRTS.teachings.controller.utils
{
    /// <summary>
    /// This class holds the code that handles the current teachings.
    /// </summary>
    public class HardCodedTeachingsLoader : ITeachingsLoader
    {
        /// <summary>
        /// The constructor does nothing, so every property below stays null until injection fills
        /// it; calling LoadTeachings before then would pass nulls into the validator constructors.
        /// </summary>
        public HardCodedTeachingsLoader()
        {
        }

        /// <summary>
        /// Passed to each PreConditionSceneLoaded and PreConditionLevelLoaded validator, so every
        /// teaching built here except ID 20 depends on it.
        /// </summary>
        [Inject]
        public ISceneModel SceneModel { get; set; }

        /// <summary>
        /// Used by the validators of IDs 2, 6 (both models), 9, 15 and 19.
        /// </summary>
        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        /// <summary>
        /// Used by the validators of IDs 2, 9 and 15, including the tower check in ID 9.
        /// </summary>
        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        /// <summary>
        /// Used by the building, unit and construction-slot validators of IDs 2, 5, 6, 7, 8, 9 and
        /// 15.
        /// </summary>
        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        /// <summary>
        /// Used only by PreConditionTutorialFinished, in IDs 1 and 21.
        /// </summary>
        [Inject]
        public NavigationModel NavigationModel { get; set; }

        /// <summary>
        /// Used by PreConditionNoDialogsOpen in ID 2 and by PreConditionDialogOpen in IDs 20 and
        /// 21.
        /// </summary>
        [Inject]
        public IDialogService DialogService { get; set; }

        /// <summary>
        /// Used by every PreConditionLevelLoaded validator, by the support-point checks of both ID
        /// 4 models, by the tower check of ID 9 and by the PvP check of ID 25.
        /// </summary>
        [Inject]
        public IBattleLogService BattleLogService { get; set; }

        /// <summary>
        /// Used only by PreConditionEnoughSupportPoints in the two ID 4 models.
        /// </summary>
        [Inject]
        public IFormulaService FormulaService { get; set; }

        /// <summary>
        /// Used only by PreConditionEnoughSupportPoints in the two ID 4 models, next to
        /// FormulaService.
        /// </summary>
        [Inject]
        public ISupportToolService SupportToolService { get; set; }

        /// <summary>
        /// Used by the PreConditionLevelCompleted and PreConditionLevelLocked validators of IDs 5,
        /// 6, 21, 22 and 23.
        /// </summary>
        [Inject]
        public SagaMapModel SagaMapModel { get; set; }

        /// <summary>
        /// Used by PreConditionHaveNotSeenTeaching in IDs 5 and 19 and by PreConditionFlag in IDs 7
        /// and 8.
        /// </summary>
        [Inject]
        public ITeachingsService TeachingsService { get; set; }

        /// <summary>
        /// Loads teachings that don't have any data in the database.
        /// </summary>
        /// <param name="idsToSkip">List of ids with teachings that have their data loaded from the database</param>
        public List<TeachingModel> LoadTeachings(List<int> idsToSkip)
        {
            // A new list is made on each call and passed down to every CreateTeaching method, so
            // the caller gets its own list and repeated calls never share or duplicate models.
            List<TeachingModel> teachings = new List<TeachingModel>();

            //Take any entry in the enum that is not on the list of teachings to skip...
            Array arrayTeachingIDs = Enum.GetValues(typeof(HardCodedTeachingIDs));
            // Enum.GetValues returns the constants sorted by their underlying value, so models
            // come out in that order; where one case builds two models, they follow the call order
            // inside that case. Matching is on the integer value: a skip list holding
            // (int)HardCodedTeachingIDs.MissionLog drops only that case, and repeated entries in
            // the skip list change nothing. A null skip list throws at the first Contains call. An
            // empty skip list builds every case.
            foreach (HardCodedTeachingIDs teachingId in arrayTeachingIDs)
            {
                //ignoring ids that are on the list...
                if (idsToSkip.Contains((int)teachingId))
                    continue;

                    //and create the teaching for the rest of them 
                else
                    CreateTeachings(teachingId, teachings);
            }

            // The list can be empty if every value is skipped or only the Old cases remain, since
            // those add nothing.
            return teachings;
        }

        /// <summary>
        /// Finds the correct function for the required teaching. 
        /// </summary>
        /// <param name="teachingId">Id of the teaching to create</param>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeachings(HardCodedTeachingIDs teachingId, List<TeachingModel> teachings)
        {
            // Each case appends zero, one or two models. The ID on each model is a literal set
            // inside its CreateTeaching method, not taken from the enum value that chose the case,
            // so renumbering either side does not change the other.
            switch (teachingId)
            {
                // The five Old cases break without adding a model and, unlike the default branch,
                // log nothing, so these values are dropped silently whether or not they are
                // skipped.
                case HardCodedTeachingIDs.OldStandardHelicopterBuilding:
                    break;
                case HardCodedTeachingIDs.OldStandardHelicopterBuilding_2:
                    break;
                case HardCodedTeachingIDs.OldStandardHelicopterBuilding_3:
                    break;
                case HardCodedTeachingIDs.OldStandardHelicopterBuilding_4:
                    break;
                case HardCodedTeachingIDs.OldHelicopter:
                    break;
                case HardCodedTeachingIDs.MissionLog:
                    // Builds the ID 1 model.
                    CreateTeaching_MissionLog(ref teachings);
                    break;
                case HardCodedTeachingIDs.IncreaseUnitLevelCap:
                    CreateTeaching_IncreaseUnitLevelCap(ref teachings);
                    break;
                case HardCodedTeachingIDs.StealthTowers:
                    CreateTeaching_StealthTowers(ref teachings);
                    break;
                //AIRSTRIKE
                case HardCodedTeachingIDs.AirStrike:
                    CreateTeaching_AirStrike(ref teachings);
                    CreateTeaching_AirStrike2(ref teachings);
                    break;
                // The HeavyTankBuilding cases build IDs 5 to 8 and HeavyTank builds ID 9; all of
                // them check the same building number through PlayerBaseService.
                case HardCodedTeachingIDs.HeavyTankBuilding:
                    CreateTeaching_HeavyTankBuilding(ref teachings);
                    break;
                // Like AirStrike, this value yields two models that both carry ID 6 and differ
                // only in their Triggers.
                case HardCodedTeachingIDs.HeavyTankBuilding_2:
                    CreateTeaching_HeavyTankBuilding_2(ref teachings);
                    CreateTeaching_HeavyTankBuilding_2_SecondTrigger(ref teachings);
                    break;
                case HardCodedTeachingIDs.HeavyTankBuilding_3:
                    CreateTeaching_HeavyTankBuilding_3(ref teachings);
                    break;
                case HardCodedTeachingIDs.HeavyTankBuilding_4:
                    CreateTeaching_HeavyTankBuilding_4(ref teachings);
                    break;
                case HardCodedTeachingIDs.HeavyTank:
                    CreateTeaching_HeavyTank(ref teachings);
                    break;
                case HardCodedTeachingIDs.AntiAirTower:
                    CreateTeaching_AntiAirTower(ref teachings);
                    break;
                case HardCodedTeachingIDs.ResourceStorageFull:
                    CreateTeaching_ResourceStorageFull(ref teachings);
                    break;
                case HardCodedTeachingIDs.Antagonist:
                    CreateTeaching_Antagonist(ref teachings);
                    break;
                case HardCodedTeachingIDs.PvpDefense:
                    CreateTeaching_PvpDefense(ref teachings);
                    break;
                case HardCodedTeachingIDs.PvpMatchmakingButton:
                    CreateTeaching_PvpMatchmakingButton(ref teachings);
                    break;
                case HardCodedTeachingIDs.PvpMatchmakingIntro:
                    CreateTeaching_PvpMatchmakingIntro(ref teachings);
                    break;
                // QuestLogOpening is served by the pArrowAfterTutorial method, which builds the ID
                // 21 model.
                case HardCodedTeachingIDs.QuestLogOpening:
                    CreateTeaching_pArrowAfterTutorial(ref teachings);
                    break;
                case HardCodedTeachingIDs.FirstSoloMission:
                    CreateTeaching_FirstSoloMission(ref teachings);
                    break;
                case HardCodedTeachingIDs.RateMe:
                    CreateTeaching_RateMe(ref teachings);
                    break;
                case HardCodedTeachingIDs.TowerRanges:
                    CreateTeaching_TowerRanges(ref teachings);
                    break;
                case HardCodedTeachingIDs.FirstPvpBattle:
                    CreateTeaching_FirstPvpBattle(ref teachings);
                    break;
                // The ten damage-prediction cases build IDs 26 to 35, one model each, in
                // Air/Ground pairs that share a level number.
                case HardCodedTeachingIDs.AirDamagePrediction_Stage4:
                    CreateTeaching_AirDamagePrediction_Stage4(ref teachings);
                    break;
                case HardCodedTeachingIDs.GroundDamagePrediction_Stage4:
                    CreateTeaching_GroundDamagePrediction_Stage4(ref teachings);
                    break;
                case HardCodedTeachingIDs.AirDamagePrediction_Stage5:
                    CreateTeaching_AirDamagePrediction_Stage5(ref teachings);
                    break;
                case HardCodedTeachingIDs.GroundDamagePrediction_Stage5:
                    CreateTeaching_GroundDamagePrediction_Stage5(ref teachings);
                    break;
                case HardCodedTeachingIDs.AirDamagePrediction_Stage7:
                    CreateTeaching_AirDamagePrediction_Stage7(ref teachings);
                    break;
                case HardCodedTeachingIDs.GroundDamagePrediction_Stage7:
                    CreateTeaching_GroundDamagePrediction_Stage7(ref teachings);
                    break;
                case HardCodedTeachingIDs.AirDamagePrediction_Stage8:
                    CreateTeaching_AirDamagePrediction_Stage8(ref teachings);
                    break;
                case HardCodedTeachingIDs.GroundDamagePrediction_Stage8:
                    CreateTeaching_GroundDamagePrediction_Stage8(ref teachings);
                    break;
                case HardCodedTeachingIDs.AirDamagePrediction_Stage10:
                    CreateTeaching_AirDamagePrediction_Stage10(ref teachings);
                    break;
                case HardCodedTeachingIDs.GroundDamagePrediction_Stage10:
                    CreateTeaching_GroundDamagePrediction_Stage10(ref teachings);
                    break;
                // Any enum value without a case ends up here. String concatenation gives the
                // constant's name, or its number if the value is undefined. A warning is logged
                // under GameLogic and the list is left unchanged, so a new enum constant builds
                // nothing until a case is added.
                default:
                    ggLog.GGLog.LogWarning("No teachings created for id " + teachingId, ggLog.LogMessageType.GameLogic);
                    break;
            }
        }

        /// <summary>
        /// Creates the ID=1 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_MissionLog(ref List<TeachingModel> teachings)
        {
            // The model is fully set up, with ID, triggers and every validator, before
            // teachings.Add runs, so the list never holds a half-built model. The ref list is only
            // appended to and never reassigned; the same holds for every CreateTeaching method
            // below.
            TeachingModel teaching_MissionLog = new TeachingModel()
            {
                ID = 1,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.SceneLoaded, TeachingGameEvent.TutorialFinished },
            };

            // Validators are appended in the order written; this model carries a BaseManagement
            // scene check and a tutorial-finished check.
            teaching_MissionLog.Validators.Add(new PreConditionSceneLoaded(SceneEnum.BaseManagement, SceneModel));
            teaching_MissionLog.Validators.Add(new PreConditionTutorialFinished(NavigationModel));

            teachings.Add(teaching_MissionLog);
        }


        /// <summary>
        /// Creates the ID=2 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_IncreaseUnitLevelCap(ref List<TeachingModel> teachings)
        {
            // ID 2 listens for SceneLoaded and UnitMaxLevelCapReached.
            TeachingModel teaching_IncreaseUnitLevelCap = new TeachingModel()
            {
                ID = 2,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.SceneLoaded, TeachingGameEvent.UnitMaxLevelCapReached },
            };

            teaching_IncreaseUnitLevelCap.Validators.Add(new PreConditionSceneLoaded(SceneEnum.BaseManagement, SceneModel));
            // This is the only validator here that needs three services: GameEntityService,
            // PlayerBaseService and StaticDataService.
            teaching_IncreaseUnitLevelCap.Validators.Add(new PreConditionAnyUnitWithMaximumLevelCap(GameEntityService, PlayerBaseService, StaticDataService));
            // Adds a third check, with no argument other than DialogService, on top of the scene
            // and unit checks.
            teaching_IncreaseUnitLevelCap.Validators.Add(new PreConditionNoDialogsOpen(DialogService));

            teachings.Add(teaching_IncreaseUnitLevelCap);
        }

        /// <summary>
        /// Creates the ID=3 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_StealthTowers(ref List<TeachingModel> teachings)
        {
            // ID 3 listens only for SceneLoaded.
            TeachingModel teaching_StealthTowers = new TeachingModel()
            {
                ID = 3,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.SceneLoaded },
            };

            // The single validator takes the number as written together with SceneModel and
            // BattleLogService; no other model here uses this number.
            teaching_StealthTowers.Validators.Add(new PreConditionLevelLoaded(115003005, SceneModel, BattleLogService));
            teachings.Add(teaching_StealthTowers);
        }

        /// <summary>
        /// Creates the ID=4 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_AirStrike(ref List<TeachingModel> teachings)
        {
            // The first of the two ID 4 models; it reacts to SpawnedUnit and SceneLoaded.
            TeachingModel teaching_AirStrike = new TeachingModel()
            {
                ID = 4,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.SpawnedUnit, TeachingGameEvent.SceneLoaded },
            };
            teaching_AirStrike.Validators.Add(new PreConditionLevelLoaded(115001009, SceneModel, BattleLogService));
            // PreConditionSpawnedUnit is built with no arguments and is the one validator missing
            // from the second ID 4 model.
            teaching_AirStrike.Validators.Add(new PreConditionSpawnedUnit());
            // The arguments are in a different order from PreConditionLevelLoaded: the two
            // services first, then the number, then SupportToolService.
            teaching_AirStrike.Validators.Add(new PreConditionEnoughSupportPoints(BattleLogService, FormulaService, 108000001, SupportToolService));
            teachings.Add(teaching_AirStrike);
        }

        /// <summary>
        /// Creates the ID=4 teaching for the support tool trigger.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_AirStrike2(ref List<TeachingModel> teachings)
        {
            // The second ID 4 model reacts to UsedSupportTool. Its level and support-point numbers
            // must stay equal to the first model's, because both models stand for the same
            // teaching ID.
            TeachingModel teaching_AirStrike = new TeachingModel()
            {
                ID = 4,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.UsedSupportTool },
            };

            // Same number as the LevelLoaded check of the first ID 4 model.
            teaching_AirStrike.Validators.Add(new PreConditionLevelLoaded(115001009, SceneModel, BattleLogService));
            teaching_AirStrike.Validators.Add(new PreConditionEnoughSupportPoints(BattleLogService, FormulaService, 108000001, SupportToolService));
            teachings.Add(teaching_AirStrike);
        }

        /// <summary>
        /// Creates the ID=5 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_HeavyTankBuilding(ref List<TeachingModel> teachings)
        {
            // ID 5 is the only heavy-tank model that checks the SagaMap scene; IDs 6 to 8 check
            // BaseManagement.
            TeachingModel teaching_HeavyTankBuilding = new TeachingModel()
            {
                ID = 5,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.SceneLoaded },
            };

            teaching_HeavyTankBuilding.Validators.Add(new PreConditionSceneLoaded(SceneEnum.SagaMap, SceneModel));
            // Same level number as the LevelCompleted checks in both ID 6 models and the
            // LevelLoaded checks of IDs 28 and 29.
            teaching_HeavyTankBuilding.Validators.Add(new PreConditionLevelCompleted(115001005, SagaMapModel));
            // The building number 104004002 is checked as absent in IDs 5 to 8 and as present in
            // ID 9.
            teaching_HeavyTankBuilding.Validators.Add(new PreConditionPlayerDontHaveBuilding(104004002, PlayerBaseService));
            // Refers to HardCodedTeachingIDs.HeavyTankBuilding_2, whose case in CreateTeachings
            // builds the two ID 6 models, so this check ties ID 5 to the state of that teaching.
            teaching_HeavyTankBuilding.Validators.Add(new PreConditionHaveNotSeenTeaching(HardCodedTeachingIDs.HeavyTankBuilding_2, TeachingsService));

            teachings.Add(teaching_HeavyTankBuilding);
        }

        /// <summary>
        /// Creates the ID=6 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_HeavyTankBuilding_2(ref List<TeachingModel> teachings)
        {
            // The first ID 6 model reacts to SceneLoaded; its validator list matches the second ID
            // 6 model exactly.
            TeachingModel teaching_HeavyTankBuilding = new TeachingModel()
            {
                ID = 6,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.SceneLoaded },
            };

            teaching_HeavyTankBuilding.Validators.Add(new PreConditionSceneLoaded(SceneEnum.BaseManagement, SceneModel));
            teaching_HeavyTankBuilding.Validators.Add(new PreConditionLevelCompleted(115001005, SagaMapModel));
            teaching_HeavyTankBuilding.Validators.Add(new PreConditionPlayerDontHaveBuilding(104004002, PlayerBaseService));
            // The two resource checks differ only in their numbers: 101000002 with 1900 here and
            // 101000003 with 4800 next. Both take GameEntityService.
            teaching_HeavyTankBuilding.Validators.Add(new PreConditionHasEnoughResources(101000002, GameEntityService, 1900));
            teaching_HeavyTankBuilding.Validators.Add(new PreConditionHasEnoughResources(101000003, GameEntityService, 4800));

            teachings.Add(teaching_HeavyTankBuilding);
        }

        /// <summary>
        /// Creates the ID=6 teaching for the quest complete dialog trigger.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_HeavyTankBuilding_2_SecondTrigger(ref List<TeachingModel> teachings)
        {
            // The second ID 6 model reacts to QuestCompleteDialogClosed. It repeats all five
            // validators of the first, so any change to a number must be made in both methods.
            TeachingModel teaching_HeavyTankBuilding = new TeachingModel()
            {
                ID = 6,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.QuestCompleteDialogClosed },
            };

            teaching_HeavyTankBuilding.Validators.Add(new PreConditionSceneLoaded(SceneEnum.BaseManagement, SceneModel));
            teaching_HeavyTankBuilding.Validators.Add(new PreConditionLevelCompleted(115001005, SagaMapModel));
            teaching_HeavyTankBuilding.Validators.Add(new PreConditionPlayerDontHaveBuilding(104004002, PlayerBaseService));
            teaching_HeavyTankBuilding.Validators.Add(new PreConditionHasEnoughResources(101000002, GameEntityService, 1900));
            teaching_HeavyTankBuilding.Validators.Add(new PreConditionHasEnoughResources(101000003, GameEntityService, 4800));

            teachings.Add(teaching_HeavyTankBuilding);
        }

        /// <summary>
        /// Creates the ID=7 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_HeavyTankBuilding_3(ref List<TeachingModel> teachings)
        {
            // ID 7 reacts to ConstructionSlotBusyDialogDisplayed or NavigationFinished, not to
            // SceneLoaded.
            TeachingModel teaching_HeavyTankBuilding = new TeachingModel()
            {
                ID = 7,
                Triggers = new List<TeachingGameEvent>()
                {
                    TeachingGameEvent.ConstructionSlotBusyDialogDisplayed,
                    TeachingGameEvent.NavigationFinished
                },
            };

            teaching_HeavyTankBuilding.Validators.Add(new PreConditionSceneLoaded(SceneEnum.BaseManagement, SceneModel));
            // Checks flag 1 through TeachingsService; ID 8 checks flag 2 the same way.
            teaching_HeavyTankBuilding.Validators.Add(new PreConditionFlag(1, TeachingsService));
            teaching_HeavyTankBuilding.Validators.Add(new PreConditionPlayerDontHaveBuilding(104004002, PlayerBaseService));

            teachings.Add(teaching_HeavyTankBuilding);
        }

        /// <summary>
        /// Creates the ID=8 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_HeavyTankBuilding_4(ref List<TeachingModel> teachings)
        {
            // ID 8 reacts to ConstructionSlotBusyDialogClosed and NavigationFinished, the
            // closed-dialog counterpart of ID 7's triggers.
            TeachingModel teaching_HeavyTankBuilding = new TeachingModel()
            {
                ID = 8,
                Triggers = new List<TeachingGameEvent>()
                {
                    TeachingGameEvent.ConstructionSlotBusyDialogClosed,
                    TeachingGameEvent.NavigationFinished
                }
            };

            teaching_HeavyTankBuilding.Validators.Add(new PreConditionSceneLoaded(SceneEnum.BaseManagement, SceneModel));
            teaching_HeavyTankBuilding.Validators.Add(new PreConditionFlag(2, TeachingsService));
            // The one validator here that is absent from ID 7: it checks construction slots
            // through PlayerBaseService.
            teaching_HeavyTankBuilding.Validators.Add(new PreConditionNoSlotUnderConstruction(PlayerBaseService));
            teaching_HeavyTankBuilding.Validators.Add(new PreConditionPlayerDontHaveBuilding(104004002, PlayerBaseService));

            teachings.Add(teaching_HeavyTankBuilding);
        }

        /// <summary>
        /// Creates the ID=9 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_HeavyTank(ref List<TeachingModel> teachings)
        {
            // ID 9 carries eight validators, the most of any model here, all fed from one
            // SceneLoaded trigger.
            TeachingModel teaching_HeavyTank = new TeachingModel()
            {
                ID = 9,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.SceneLoaded },
            };

            teaching_HeavyTank.Validators.Add(new PreConditionLevelLoaded(115001006, SceneModel, BattleLogService));
            // Requires the building number that IDs 5 to 8 require the player not to have.
            teaching_HeavyTank.Validators.Add(new PreConditionPlayerHaveBuilding(104004002, PlayerBaseService));
            // Each of the two unit numbers appears three times: ready-to-use, life points and the
            // spawn-resource array. Changing one unit means editing all three places.
            teaching_HeavyTank.Validators.Add(new PreConditionUnitReadyToUse(102000001, PlayerBaseService));
            teaching_HeavyTank.Validators.Add(new PreConditionUnitReadyToUse(102000002, PlayerBaseService));
            // The life-point checks pass 21 for 102000001 and 11 for 102000002, with the number in
            // second position.
            teaching_HeavyTank.Validators.Add(new PreConditionUnitHasEnoughLifePoints(102000001, 21, PlayerBaseService));
            teaching_HeavyTank.Validators.Add(new PreConditionUnitHasEnoughLifePoints(102000002, 11, PlayerBaseService));
            // One validator takes both unit numbers as an array instead of one validator per unit.
            teaching_HeavyTank.Validators.Add(new PreConditionHasResourcesToSpawn(new[] { 102000001, 102000002 }, StaticDataService, GameEntityService, PlayerBaseService));
            // Takes the unit number, the tower number 105030001 and the count 2, in that order,
            // followed by StaticDataService and BattleLogService.
            teaching_HeavyTank.Validators.Add(new PreConditionUnitWontKillTowerAfterShooting(102000001, 105030001, 2, StaticDataService, BattleLogService));

            teachings.Add(teaching_HeavyTank);
        }

        /// <summary>
        /// Creates the ID=15 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_AntiAirTower(ref List<TeachingModel> teachings)
        {
            // ID 15 follows the same pattern as ID 9 with a different building and second unit,
            // but has no life-point or tower checks.
            TeachingModel teaching_AntiAirTower = new TeachingModel()
            {
                ID = 15,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.SceneLoaded },
            };

            // Same number as the LevelCompleted check of ID 23.
            teaching_AntiAirTower.Validators.Add(new PreConditionLevelLoaded(115001003, SceneModel, BattleLogService));
            teaching_AntiAirTower.Validators.Add(new PreConditionPlayerHaveBuilding(104004003, PlayerBaseService));
            teaching_AntiAirTower.Validators.Add(new PreConditionUnitReadyToUse(102000001, PlayerBaseService));
            teaching_AntiAirTower.Validators.Add(new PreConditionUnitReadyToUse(102000003, PlayerBaseService));
            // The array must hold the same two unit numbers as the ready-to-use checks above.
            teaching_AntiAirTower.Validators.Add(new PreConditionHasResourcesToSpawn(new[] { 102000001, 102000003 }, StaticDataService, GameEntityService, PlayerBaseService));

            teachings.Add(teaching_AntiAirTower);

        }

        /// <summary>
        /// Creates the ID=16 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_ResourceStorageFull(ref List<TeachingModel> teachings)
        {
            // ID 16 is the only model triggered by CollectResourceFullStorage; its only check is
            // the BaseManagement scene.
            TeachingModel teaching_ResourceStorageFull = new TeachingModel()
            {
                ID = 16,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.CollectResourceFullStorage },
            };

            teaching_ResourceStorageFull.Validators.Add(new PreConditionSceneLoaded(SceneEnum.BaseManagement, SceneModel));
            teachings.Add(teaching_ResourceStorageFull);

        }

        /// <summary>
        /// Creates the ID=17 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_Antagonist(ref List<TeachingModel> teachings)
        {
            // ID 17 listens only for SceneLoaded.
            TeachingModel teaching_Antagonist = new TeachingModel()
            {
                ID = 17,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.SceneLoaded },
            };

            // Same level number as the damage-prediction models IDs 34 and 35.
            teaching_Antagonist.Validators.Add(new PreConditionLevelLoaded(115001010, SceneModel, BattleLogService));

            teachings.Add(teaching_Antagonist);
        }

        /// <summary>
        /// Creates the ID=18 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_PvpDefense(ref List<TeachingModel> teachings)
        {
            // ID 18 listens for SceneLoaded; its one validator checks the Defense scene.
            TeachingModel teaching_PvpDefense = new TeachingModel()
            {
                ID = 18,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.SceneLoaded },
            };

            // This is the only use of SceneEnum.Defense here.
            teaching_PvpDefense.Validators.Add(new PreConditionSceneLoaded(SceneEnum.Defense, SceneModel));
            teachings.Add(teaching_PvpDefense);

        }

        /// <summary>
        /// Creates the ID=19 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_PvpMatchmakingButton(ref List<TeachingModel> teachings)
        {
            // ID 19 listens for SceneLoaded and combines a BaseManagement scene check, a
            // player-level check and a seen-teaching check.
            TeachingModel teaching_PvpMatchmakingButton = new TeachingModel()
            {
                ID = 19,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.SceneLoaded },
            };

            teaching_PvpMatchmakingButton.Validators.Add(new PreConditionSceneLoaded(SceneEnum.BaseManagement, SceneModel));
            // Here the service comes first and the value 8 second, unlike the number-first
            // validators elsewhere.
            teaching_PvpMatchmakingButton.Validators.Add(new PreConditionPlayerIsLevel(GameEntityService, 8));
            // Refers to HardCodedTeachingIDs.PvpMatchmakingIntro, whose case builds the ID 20
            // model, linking IDs 19 and 20.
            teaching_PvpMatchmakingButton.Validators.Add(new PreConditionHaveNotSeenTeaching(HardCodedTeachingIDs.PvpMatchmakingIntro, TeachingsService));
            teachings.Add(teaching_PvpMatchmakingButton);
        }
        /// <summary>
        /// Creates the ID=20 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_PvpMatchmakingIntro(ref List<TeachingModel> teachings)
        {
            // ID 20 reacts to DialogOpened and NavigationFinished and is the only model with no
            // scene or level check.
            TeachingModel teaching_PvpMatchmakingIntro = new TeachingModel()
            {
                ID = 20,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.DialogOpened, TeachingGameEvent.NavigationFinished },
            };

            // A new ScreenIdentifier is built from the two strings as written and passed with
            // DialogService.
            teaching_PvpMatchmakingIntro.Validators.Add(new PreConditionDialogOpen(new ScreenIdentifier("MatchmakingDialog", "Default"), DialogService));
            teachings.Add(teaching_PvpMatchmakingIntro);
        }

        /// <summary>
        /// Creates the ID=21 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_pArrowAfterTutorial(ref List<TeachingModel> teachings)
        {
            // ID 21 reacts to QuestLogDialogPanel and NavigationFinished and stacks four checks:
            // scene, level lock, tutorial finished and an open dialog.
            TeachingModel teaching_pArrowAfterTutorial = new TeachingModel()
            {
                ID = 21,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.QuestLogDialogPanel, TeachingGameEvent.NavigationFinished },
            };

            teaching_pArrowAfterTutorial.Validators.Add(new PreConditionSceneLoaded(SceneEnum.BaseManagement, SceneModel));
            // Same level number as the LevelLocked check of ID 22 and the LevelLoaded check of ID
            // 24.
            teaching_pArrowAfterTutorial.Validators.Add(new PreConditionLevelLocked(115001002, SagaMapModel));
            teaching_pArrowAfterTutorial.Validators.Add(new PreConditionTutorialFinished(NavigationModel));
            // Same pattern as ID 20's dialog check, built with "QuestDialog" instead of
            // "MatchmakingDialog".
            teaching_pArrowAfterTutorial.Validators.Add(new PreConditionDialogOpen(new ScreenIdentifier("QuestDialog", "Default"), DialogService));
            teachings.Add(teaching_pArrowAfterTutorial);
        }

        /// <summary>
        /// Creates the ID=22 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_FirstSoloMission(ref List<TeachingModel> teachings)
        {
            // ID 22 is the only model triggered by FirstSoloMissionPanel.
            TeachingModel teaching_FirstSoloMission = new TeachingModel()
            {
                ID = 22,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.FirstSoloMissionPanel },
            };

            // Uses the SagaMap scene with the same LevelLocked number as ID 21, which uses
            // BaseManagement.
            teaching_FirstSoloMission.Validators.Add(new PreConditionSceneLoaded(SceneEnum.SagaMap, SceneModel));
            teaching_FirstSoloMission.Validators.Add(new PreConditionLevelLocked(115001002, SagaMapModel));
            teachings.Add(teaching_FirstSoloMission);
        }


        /// <summary>
        /// Creates the ID=23 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_RateMe(ref List<TeachingModel> teachings)
        {
            // ID 23 listens for SceneLoaded and checks the SagaMap scene.
            TeachingModel teaching_RateMe = new TeachingModel()
            {
                ID = 23,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.SceneLoaded },
            };

            teaching_RateMe.Validators.Add(new PreConditionSceneLoaded(SceneEnum.SagaMap, SceneModel));
            // Same level number as the LevelLoaded check in ID 15.
            teaching_RateMe.Validators.Add(new PreConditionLevelCompleted(115001003, SagaMapModel));
            teachings.Add(teaching_RateMe);
        }

        /// <summary>
        /// Creates the ID=24 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_TowerRanges(ref List<TeachingModel> teachings)
        {
            // ID 24 listens for SceneLoaded and pairs a Gameplay scene check with a level check.
            TeachingModel teaching_TowerRanges = new TeachingModel()
            {
                ID = 24,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.SceneLoaded },
            };
            teaching_TowerRanges.Validators.Add(new PreConditionSceneLoaded(SceneEnum.Gameplay, SceneModel));
            // Same level number as the LevelLocked checks of IDs 21 and 22.
            teaching_TowerRanges.Validators.Add(new PreConditionLevelLoaded(115001002, SceneModel, BattleLogService));

            teachings.Add(teaching_TowerRanges);
        }

        /// <summary>
        /// Creates the ID=25 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_FirstPvpBattle(ref List<TeachingModel> teachings)
        {
            // ID 25 listens for SceneLoaded and checks the Gameplay scene.
            TeachingModel teaching_FirstPvpBattle = new TeachingModel()
            {
                ID = 25,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.SceneLoaded },
            };
            teaching_FirstPvpBattle.Validators.Add(new PreConditionSceneLoaded(SceneEnum.Gameplay, SceneModel));
            // PreConditionIsPvpBattle needs only BattleLogService, with no level number.
            teaching_FirstPvpBattle.Validators.Add(new PreConditionIsPvpBattle(BattleLogService));

            teachings.Add(teaching_FirstPvpBattle);
        }

        /// <summary>
        /// Creates the ID=26 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_AirDamagePrediction_Stage4(ref List<TeachingModel> teachings)
        {
            // IDs 26 to 35 share one shape: a Gameplay scene check plus one level check. Air
            // models use the AirDamagePrediction trigger and Ground models use
            // GroundDamagePrediction.
            TeachingModel teaching_AirDamagePrediction = new TeachingModel()
            {
                ID = 26,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.AirDamagePrediction },
            };
            teaching_AirDamagePrediction.Validators.Add(new PreConditionSceneLoaded(SceneEnum.Gameplay, SceneModel));
            // IDs 26 and 27 share this level number, so the same level has both an air and a
            // ground model.
            teaching_AirDamagePrediction.Validators.Add(new PreConditionLevelLoaded(115001004, SceneModel, BattleLogService));
            teachings.Add(teaching_AirDamagePrediction);
        }

        /// <summary>
        /// Creates the ID=27 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_GroundDamagePrediction_Stage4(ref List<TeachingModel> teachings)
        {
            // ID 27 is the ground counterpart of ID 26.
            TeachingModel teaching_GroundDamagePrediction = new TeachingModel()
            {
                ID = 27,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.GroundDamagePrediction },
            };
            teaching_GroundDamagePrediction.Validators.Add(new PreConditionSceneLoaded(SceneEnum.Gameplay, SceneModel));
            teaching_GroundDamagePrediction.Validators.Add(new PreConditionLevelLoaded(115001004, SceneModel, BattleLogService));
            teachings.Add(teaching_GroundDamagePrediction);
        }

        /// <summary>
        /// Creates the ID=28 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_AirDamagePrediction_Stage5(ref List<TeachingModel> teachings)
        {
            // ID 28 is the air model for level number 115001005.
            TeachingModel teaching_AirDamagePrediction = new TeachingModel()
            {
                ID = 28,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.AirDamagePrediction },
            };
            teaching_AirDamagePrediction.Validators.Add(new PreConditionSceneLoaded(SceneEnum.Gameplay, SceneModel));
            // Same number as the LevelCompleted checks in IDs 5 and 6.
            teaching_AirDamagePrediction.Validators.Add(new PreConditionLevelLoaded(115001005, SceneModel, BattleLogService));
            teachings.Add(teaching_AirDamagePrediction);
        }

        /// <summary>
        /// Creates the ID=29 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_GroundDamagePrediction_Stage5(ref List<TeachingModel> teachings)
        {
            // ID 29 is the ground counterpart of ID 28.
            TeachingModel teaching_GroundDamagePrediction = new TeachingModel()
            {
                ID = 29,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.GroundDamagePrediction },
            };
            teaching_GroundDamagePrediction.Validators.Add(new PreConditionSceneLoaded(SceneEnum.Gameplay, SceneModel));
            teaching_GroundDamagePrediction.Validators.Add(new PreConditionLevelLoaded(115001005, SceneModel, BattleLogService));
            teachings.Add(teaching_GroundDamagePrediction);
        }

        /// <summary>
        /// Creates the ID=30 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_AirDamagePrediction_Stage7(ref List<TeachingModel> teachings)
        {
            // ID 30 is the air model for level number 115001007.
            TeachingModel teaching_AirDamagePrediction = new TeachingModel()
            {
                ID = 30,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.AirDamagePrediction },
            };
            teaching_AirDamagePrediction.Validators.Add(new PreConditionSceneLoaded(SceneEnum.Gameplay, SceneModel));
            teaching_AirDamagePrediction.Validators.Add(new PreConditionLevelLoaded(115001007, SceneModel, BattleLogService));
            teachings.Add(teaching_AirDamagePrediction);
        }

        /// <summary>
        /// Creates the ID=31 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_GroundDamagePrediction_Stage7(ref List<TeachingModel> teachings)
        {
            // ID 31 is the ground counterpart of ID 30, with the same level number.
            TeachingModel teaching_GroundDamagePrediction = new TeachingModel()
            {
                ID = 31,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.GroundDamagePrediction },
            };
            teaching_GroundDamagePrediction.Validators.Add(new PreConditionSceneLoaded(SceneEnum.Gameplay, SceneModel));
            teaching_GroundDamagePrediction.Validators.Add(new PreConditionLevelLoaded(115001007, SceneModel, BattleLogService));
            teachings.Add(teaching_GroundDamagePrediction);
        }

        /// <summary>
        /// Creates the ID=32 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_AirDamagePrediction_Stage8(ref List<TeachingModel> teachings)
        {
            // ID 32 is the air model for level number 115001008.
            TeachingModel teaching_AirDamagePrediction = new TeachingModel()
            {
                ID = 32,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.AirDamagePrediction },
            };
            teaching_AirDamagePrediction.Validators.Add(new PreConditionSceneLoaded(SceneEnum.Gameplay, SceneModel));
            teaching_AirDamagePrediction.Validators.Add(new PreConditionLevelLoaded(115001008, SceneModel, BattleLogService));
            teachings.Add(teaching_AirDamagePrediction);
        }

        /// <summary>
        /// Creates the ID=33 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_GroundDamagePrediction_Stage8(ref List<TeachingModel> teachings)
        {
            // ID 33 is the ground counterpart of ID 32, with the same level number.
            TeachingModel teaching_GroundDamagePrediction = new TeachingModel()
            {
                ID = 33,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.GroundDamagePrediction },
            };
            teaching_GroundDamagePrediction.Validators.Add(new PreConditionSceneLoaded(SceneEnum.Gameplay, SceneModel));
            teaching_GroundDamagePrediction.Validators.Add(new PreConditionLevelLoaded(115001008, SceneModel, BattleLogService));
            teachings.Add(teaching_GroundDamagePrediction);
        }

        /// <summary>
        /// Creates the ID=34 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_AirDamagePrediction_Stage10(ref List<TeachingModel> teachings)
        {
            // ID 34 is the air model for level number 115001010.
            TeachingModel teaching_AirDamagePrediction = new TeachingModel()
            {
                ID = 34,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.AirDamagePrediction },
            };
            teaching_AirDamagePrediction.Validators.Add(new PreConditionSceneLoaded(SceneEnum.Gameplay, SceneModel));
            // Same number as ID 17's LevelLoaded check.
            teaching_AirDamagePrediction.Validators.Add(new PreConditionLevelLoaded(115001010, SceneModel, BattleLogService));
            teachings.Add(teaching_AirDamagePrediction);
        }

        /// <summary>
        /// Creates the ID=35 teaching.
        /// </summary>
        /// <param name="teachings">List of all teachings</param>
        private void CreateTeaching_GroundDamagePrediction_Stage10(ref List<TeachingModel> teachings)
        {
            // ID 35 closes the air/ground series as the ground counterpart of ID 34.
            TeachingModel teaching_GroundDamagePrediction = new TeachingModel()
            {
                ID = 35,
                Triggers = new List<TeachingGameEvent>() { TeachingGameEvent.GroundDamagePrediction },
            };
            teaching_GroundDamagePrediction.Validators.Add(new PreConditionSceneLoaded(SceneEnum.Gameplay, SceneModel));
            // Shares 115001010 with IDs 17 and 34.
            teaching_GroundDamagePrediction.Validators.Add(new PreConditionLevelLoaded(115001010, SceneModel, BattleLogService));
            teachings.Add(teaching_GroundDamagePrediction);
        } 
    }
}
