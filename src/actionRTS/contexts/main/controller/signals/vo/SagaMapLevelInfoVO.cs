/*
 * Saga-map data is nested three levels deep. SagaMapInfoVO holds chapters and the current level
 * id, each SagaMapChapterInfoVO holds its levels, and each SagaMapLevelInfoVO can hold sub-levels
 * of its own type. Per-difficulty data sits in dictionaries keyed by BattleDifficulty.
 * SagaMapStarsInfoVO separately carries current and maximum star counts for normal and hard.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.balancing.gen.enums;

namespace com.elroria.actionRTS.contexts.main.controller.signals.vo
{
    public class SagaMapChapterInfoVO
    {
        public int ID { get; set; }
        public string PrefabName { get; set; }
        public List<SagaMapLevelInfoVO> SagaMapLevels { get; set; }

        /// <summary>
        /// Starts with an empty level list, so callers can add levels without a null check.
        /// </summary>
        public SagaMapChapterInfoVO()
        {
            SagaMapLevels = new List<SagaMapLevelInfoVO>();
        }
    }

    public class SagaMapInfoVO
    {
        public List<SagaMapChapterInfoVO> SagaMapChapters { get; set; }
        public int CurrentSagaMapLevelID { get; set; }

        public SagaMapInfoVO()
        {
            SagaMapChapters = new List<SagaMapChapterInfoVO>();
        }
    }

    public class SagaMapLevelInfoVO
    {
        public int ID { get; set; }
        public TextLocalizeVO Name { get; set; }
        /// <summary>
        /// Each of these holds one value per BattleDifficulty key; a difficulty that was never
        /// added has no entry, so lookups on it need TryGetValue or ContainsKey.
        /// </summary>
        public Dictionary<BattleDifficulty, int> EarnedStars { get; set; }
        public Dictionary<BattleDifficulty, int> MapID { get; set; }
        public SagaMapLevelType LevelType { get; set; }
        public bool IsUnlocked { get; set; }
        /// <summary>
        /// SubLevels uses the level type itself, so levels can nest into a tree of any depth.
        /// </summary>
        public List<SagaMapLevelInfoVO> SubLevels { get; set; }
        public Dictionary<BattleDifficulty, List<RewardVO>> Rewards { get; set; }
        public Dictionary<BattleDifficulty, List<RewardVO>> LootBoxes { get; set; }
        public bool HasAvailableUnits { get; set; }
        public int AllowedUnitAmount { get; set; }

        /// <summary>
        /// Creates every collection except LootBoxes, which stays null until it is assigned.
        /// </summary>
        public SagaMapLevelInfoVO()
        {
            EarnedStars = new Dictionary<BattleDifficulty, int>();
            MapID = new Dictionary<BattleDifficulty, int>();
            SubLevels = new List<SagaMapLevelInfoVO>();
            Rewards = new Dictionary<BattleDifficulty, List<RewardVO>>();
        }
    }

    public class SagaMapStarsInfoVO
    {
        public int CurrentNormalStars { get; set; }
        public int MaxNormalStars { get; set; }
        public int CurrentHardStars { get; set; }
        public int MaxHardStars { get; set; }
    }
}
