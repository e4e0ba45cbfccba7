/*
 * One saga map level with per-difficulty stars, map IDs, rewards and loot boxes, plus an optional
 * prerequisite level and unit limits. IsUnlocked reads the prerequisite's stars on normal
 * difficulty to decide whether this level is open.
 */
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.balancing.gen.enums;
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.model.sagaMap
{    
    public class SagaMapLevelModel
    {
        public SagaMapLevelModel(int id)
        {
            this.ID = id;
            this.EarnedStars        = new Dictionary<BattleDifficulty, int>();
            this.MapID              = new Dictionary<BattleDifficulty, int>();
            this.Rewards            = new Dictionary<BattleDifficulty, List<SagaMapRewardModel>>();
            this.LootBoxes          = new Dictionary<BattleDifficulty, List<SagaMapRewardModel>>();

            // Seeds every BattleDifficulty value with zero stars, map ID 0 and empty reward and
            // loot box lists, so indexing any of the four dictionaries by a difficulty works on a
            // freshly built level.
            var difficultyValues = Enum.GetValues(typeof(BattleDifficulty));
            for (int i = 0; i < difficultyValues.Length; i++)
            {
                BattleDifficulty diff = (BattleDifficulty)difficultyValues.GetValue(i);
                this.EarnedStars[diff]  = 0;
                this.MapID[diff]        = 0;
                this.Rewards[diff]      = new List<SagaMapRewardModel>();
                this.LootBoxes[diff]    = new List<SagaMapRewardModel>();
            }
        }

        public int  ID                                  { get; set; }
        public int  LevelNumber                         { get; set; }
        public int  SubLevelNumber                      { get; set; }

        public Dictionary<BattleDifficulty, int> EarnedStars { get; set; }
        public Dictionary<BattleDifficulty, int> MapID { get; set; }

        public SagaMapLevelModel                RequiredLevel       { get; set; }
        public SagaMapLevelType                 LevelType           { get; set; }

        public UnitType AllowedUnitType { get; set; }

        public Dictionary<BattleDifficulty, List<SagaMapRewardModel>>  Rewards { get; set; }
        public Dictionary<BattleDifficulty, List<SagaMapRewardModel>>  LootBoxes { get; set; }

        public int AllowedUnitAmount { get; set; }

        public bool IsUnlocked
        {
            get
            {
                // A level without a prerequisite is always unlocked.
                if (this.RequiredLevel == null)
                {
                    return true;
                }

                // Only NORMAL stars count here: a prerequisite with 0 NORMAL stars and 3 stars on
                // another difficulty still leaves this level locked, while 1 NORMAL star unlocks
                // it.
                if (this.RequiredLevel.EarnedStars[BattleDifficulty.NORMAL] > 0)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
