/*
 * Builds in-memory saga map chapters and levels from balancing data, applies star counts saved on
 * the device, and keeps the stars in the model and in storage in step. Init must run once before
 * any lookup: LoadStaticInfo creates the chapter and level models, then LoadLocalInfo writes the
 * saved stars onto them. The id-keyed chapters and levels dictionaries are the shared state behind
 * every query, and chapters are also published into SagaMapModel.SagaMapChapters. Star changes
 * through UpdateEarnedStars are written to the level and saved at once, LockAllLevels clears both,
 * and GetSagaMapLevelInfoFromLevelId hands out a copied view with a localized name.
 */
using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.contexts.main.model.sagaMap;
using com.elroria.gameEntity.model;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.entities.utils;
using com.elroria.actionRTS.localization.vos;
using com.elroria.ggLog;
using strange.extensions.injector.api;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.controller.services.impl
{
    /// <summary>
    /// This service is used to let the user interact with the SagaMap and its content (SagaMapLevels, SagaMapChapters, etc...)
    /// No Unity stuff in here
    /// </summary>
    public class SagaMapService : ISagaMapService
    {
        [Inject]
        public SagaMapModel SagaMapModel { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public BalancingModel BalancingModel { get; set; }

        [Inject]
        public ISagaMapDAO SagaMapDAO { get; set; }

        /// <summary>
        /// Set only after both loads finish. It blocks lookups before loading and stops a second
        /// Init, whose Dictionary.Add calls would throw on the duplicate ids.
        /// </summary>
        private bool initialized;
        /// <summary>
        /// Keyed by chapter id, and used while loading to attach each level to its chapter.
        /// </summary>
        private Dictionary<int, SagaMapChapterModel> chapters;
        /// <summary>
        /// Keyed by level id, and backs every public lookup.
        /// </summary>
        private Dictionary<int, SagaMapLevelModel> levels;

        public SagaMapService()
        {
            chapters = new Dictionary<int, SagaMapChapterModel>();
            levels = new Dictionary<int, SagaMapLevelModel>();
        }

        /// <summary>
        /// Static data must load before local data, because LoadLocalInfo only updates levels that
        /// are already in the dictionary.
        /// </summary>
        public void Init()
        {
            if (initialized)
            {
                GGLog.LogError("SagaMapService already initialized", LogMessageType.Balancing);
                return;
            }

            LoadStaticInfo();
            LoadLocalInfo();

            initialized = true;
        }

        private void LoadLocalInfo()
        {
            List<SagaMapLocalData> savedSagaMapLevels = SagaMapDAO.GetSavedSagaMapLevels();
            for (int i = 0; i < savedSagaMapLevels.Count; i++)
            {
                SagaMapLocalData savedData = savedSagaMapLevels[i];
                // A saved entry whose level id is not in balancing is skipped without a log.
                SagaMapLevelModel level = levels.ContainsKey(savedData.LevelId) ? levels[savedData.LevelId] : null;
                if (level == null)
                {
                    continue;
                }

                // The indexer overwrites the default star counts with the saved ones.
                level.EarnedStars[BattleDifficulty.NORMAL] = savedData.StarsNormal;
                level.EarnedStars[BattleDifficulty.HARD] = savedData.StarsHard;
            }
        }

        private void LoadStaticInfo()
        {
            // Every chapter item matching the id mask becomes a model; a duplicate chapter id
            // would make chapters.Add throw.
            List<ISagamapchapterItemNodeVO> chapterNodes = BalancingModel.GetItemsByIdMask<ISagamapchapterItemNodeVO>(100000014);

            for (int i = 0; i < chapterNodes.Count; i++)
            {
                ISagamapchapterItemNodeVO chapterNode = chapterNodes[i];

                SagaMapChapterModel chapterModel = new SagaMapChapterModel
                {
                    ID = chapterNode.Id,
                    AssetName = chapterNode.AssetName
                };
                SagaMapModel.SagaMapChapters.Add(chapterModel);

                chapters.Add(chapterNode.Id, chapterModel);
            }

            // Levels are built in two passes because RequiredSagaMapLevelId may point to a level
            // that appears later in the list.
            List<ISagamaplevelItemNodeVO> levelNodes = BalancingModel.GetItemsByIdMask<ISagamaplevelItemNodeVO>(100000015);
            // First create the sagaMap levels (but the require is not yet set)
            for (int i = 0; i < levelNodes.Count; i++)
            {
                ISagamaplevelItemNodeVO levelNode = levelNodes[i];

                SagaMapLevelModel levelModel = new SagaMapLevelModel(levelNode.Id)
                {
                    LevelNumber = levelNode.LevelNumber,
                    SubLevelNumber = levelNode.SubLevelNumber,
                    LevelType = StringEnumConverter.SagaMapLevelTypeFrom(levelNode.Type),
                    AllowedUnitType = BalancingNamesConverter.GetUnitTypeForString(levelNode.AllowedUnitType),
                    AllowedUnitAmount = levelNode.AllowedUnitAmount
                };

                // Each difficulty entry sets that difficulty's map id and fills its reward lists.
                List<ISagamapleveldifficultyItemNodeVO> difficultyNodes = levelNode.Difficultys;
                for (int j = 0; j < difficultyNodes.Count; j++)
                {
                    ISagamapleveldifficultyItemNodeVO difficultyNode = difficultyNodes[j];

                    BattleDifficulty battleDifficulty = StringEnumConverter.BattleDifficultyFromString(difficultyNode.Type);

                    levelModel.MapID[battleDifficulty] = difficultyNode.MapId;

                    for (int k = 0; k < difficultyNode.Rewards.Count; k++)
                    {
                        IRewardItemNodeVO rewardNode = difficultyNode.Rewards[k];

                        RewardType rewardType = BalancingNamesConverter.GetRewardTypeForString(rewardNode.Type);
                        // The two boolean arguments are true only for FirstTimeThreeStarsLootbox
                        // and Scaleable rewards, respectively.
                        SagaMapRewardModel rewardModel = new SagaMapRewardModel(rewardNode.XmlId, rewardNode.Value, rewardType, rewardType == RewardType.FirstTimeThreeStarsLootbox, rewardType == RewardType.Scaleable);

                        // Both lootbox kinds go to LootBoxes, and every other reward type goes to
                        // Rewards, each filed under its difficulty.
                        if (rewardModel.Type == RewardType.DefaultLootbox || rewardModel.Type == RewardType.FirstTimeThreeStarsLootbox)
                        {
                            levelModel.LootBoxes[battleDifficulty].Add(rewardModel);
                        }
                        else
                        {
                            levelModel.Rewards[battleDifficulty].Add(rewardModel);
                        }
                    }
                }

                // The Dictionary indexer throws KeyNotFoundException if a level names a chapter id
                // that was not loaded.
                SagaMapChapterModel chapterModel = chapters[levelNode.SagaMapChapterId];
                chapterModel.SagaMapLevels.Add(levelModel);

                levels.Add(levelModel.ID, levelModel);
            }

            // Then connect the sagaMap levels (set the sub levels)
            for (int i = 0; i < levelNodes.Count; i++)
            {
                ISagamaplevelItemNodeVO levelNode = levelNodes[i];

                // An id of 0 or less means there is no prerequisite, so RequiredLevel stays unset;
                // an unknown positive id makes the indexer throw.
                if (levelNode.RequiredSagaMapLevelId > 0)
                {
                    SagaMapLevelModel levelModel = this.levels[levelNode.Id];
                    SagaMapLevelModel requiredLevelModel = this.levels[levelNode.RequiredSagaMapLevelId];

                    levelModel.RequiredLevel = requiredLevelModel;
                }
            }
        }

        /// <summary>
        /// Saves the stars for both difficulties together, so a single save always reflects the
        /// level's full state.
        /// </summary>
        public void SaveSagaMapLevel(SagaMapLevelModel level)
        {
            SagaMapDAO.SaveSagaMapLevel(new SagaMapLocalData
            {
                LevelId = level.ID,
                StarsNormal = level.EarnedStars[BattleDifficulty.NORMAL],
                StarsHard = level.EarnedStars[BattleDifficulty.HARD]
            });
        }

        /// <summary>
        /// Clears the saved data first, then zeroes the stars in memory for every loaded level;
        /// RequiredLevel links and rewards stay as they are.
        /// </summary>
        public void LockAllLevels()
        {
            SagaMapDAO.RemoveAllSagaMapInfo();

            foreach (SagaMapLevelModel levelModel in levels.Values)
            {
                levelModel.EarnedStars[BattleDifficulty.NORMAL] = 0;
                levelModel.EarnedStars[BattleDifficulty.HARD] = 0;
            }
        }

        /// <summary>
        /// Returns null in two cases: when not initialized, which is logged, and when the id is
        /// unknown, which is not logged.
        /// </summary>
        public SagaMapLevelModel GetSagaMapLevel(int sagaMapLevelId)
        {
            if (!initialized)
            {
                GGLog.LogError("SagaMapService not initialized", LogMessageType.Balancing);
                return null;
            }

            if (levels.ContainsKey(sagaMapLevelId))
            {
                return levels[sagaMapLevelId];
            }

            return null;
        }

        /// <summary>
        /// Returns -1 when not initialized.
        /// </summary>
        public int GetMapNumber(int sagaMapLevelId, BattleDifficulty difficulty)
        {
            if (!initialized)
            {
                GGLog.LogError("SagaMapService not initialized", LogMessageType.Balancing);
                return -1;
            }

            return GetSagaMapLevel(sagaMapLevelId).MapID[difficulty];
        }

        public SagaMapLevelInfoVO GetSagaMapLevelInfoFromLevelId(int levelId)
        {
            SagaMapLevelModel level = GetSagaMapLevel(levelId);
            if (level == null)
            {
                return null;
            }

            // The dictionaries are copied, so a caller that edits the info object does not change
            // the level model.
            SagaMapLevelInfoVO info = new SagaMapLevelInfoVO
            {
                ID = level.ID,
                EarnedStars = new Dictionary<BattleDifficulty, int>(level.EarnedStars),
                MapID = new Dictionary<BattleDifficulty, int>(level.MapID),
                LevelType = level.LevelType,
                IsUnlocked = level.IsUnlocked,
                AllowedUnitAmount = level.AllowedUnitAmount
            };

            // Only Rewards are converted for each difficulty; lootboxes are not part of the info
            // object.
            foreach (var levelModel in level.Rewards)
            {
                info.Rewards[levelModel.Key] = StaticDataService.ConvertToListOfRewardVOs(levelModel.Value);
            }

            TextLocalizeVO name = new TextLocalizeVO();
            // For example, level 3 with sub level 2 uses the sub-number text with both
            // replacements, while a sub level of 0 uses the plain stage text with only the level
            // number.
            if (level.SubLevelNumber > 0)
            {
                name.TextId = "sagaMap_stageNumber_subNumber";
                name.Replacements = new System.Collections.Hashtable
                {
                    {"{SAGAMAPLEVEL}", level.LevelNumber},
                    {"{SUBLEVEL}", level.SubLevelNumber}
                };
            }
            else
            {
                name.TextId = "sagaMap_stageNumber";
                name.Replacements = new System.Collections.Hashtable
                {
                    {"{SAGAMAPLEVEL}", level.LevelNumber}
                };
            }
            info.Name = name;

            return info;
        }

        /// <summary>
        /// An unknown id is ignored; otherwise both counts are overwritten and saved at once.
        /// </summary>
        public void UpdateEarnedStars(int levelId, int earnedStarsNormal, int earnedStarsHard)
        {
            SagaMapLevelModel sagaMapLevel = GetSagaMapLevel(levelId);
            if (sagaMapLevel == null)
            {
                return;
            }

            sagaMapLevel.EarnedStars[BattleDifficulty.NORMAL] = earnedStarsNormal;
            sagaMapLevel.EarnedStars[BattleDifficulty.HARD] = earnedStarsHard;

            SaveSagaMapLevel(sagaMapLevel);
        }
    }
}
