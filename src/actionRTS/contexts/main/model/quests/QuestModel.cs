/*
 * Plain data for one quest: identity, type, priority, progress as CurrentValue against
 * RequiredValue, a completion flag, rewards and objective text. The two getters hand the rewards
 * out to callers.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map.commons;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.utils;
using com.elroria.actionRTS.localization.vos;

namespace com.elroria.actionRTS.contexts.main.model.quests
{
    public class QuestModel : IQuestModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public QuestType Type { get; set; }
        public int Priority { get; set; }
        public bool CanBeRecommended { get; set; }
        /// <summary>
        /// This progress counter is compared against RequiredValue, but IsComplete is set
        /// separately and is not derived from these two values here.
        /// </summary>
        public long CurrentValue { get; set; }
        public long RequiredValue { get; set; }
        public bool IsComplete { get; set; }
        public bool ShowShowMeButton { get; set; }
        public List<RewardVO> Rewards { get; set; }
        public RewardVO SpecialReward { get; set; }
        public string ObjectiveTitle { get; set; }
        public TextLocalizeVO ObjectiveDescription { get; set; }

        public List<RewardVO> GetRewards()
        {
            // Builds a new list so callers never hold the stored list, and returns an empty list
            // rather than null when Rewards is null.
            var rewards = new List<RewardVO>();
            if (this.Rewards != null)
            {
                for (int i = 0; i < this.Rewards.Count; i++)
                {
                    rewards.Add(this.Rewards[i]);
                }
            }

            return rewards;
        }

        public RewardVO GetSpecialReward()
        {
            // Returns null when no special reward was set.
            return this.SpecialReward;
        }
    }
}
