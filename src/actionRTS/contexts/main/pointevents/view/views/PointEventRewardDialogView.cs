/*
 * Shows the rewards gained from a point event with a matching description and closes through the
 * collect button. Init stores the rewards and builds the item list in RewardsView, then picks a
 * text key by event type and by whether the rewards came from rank or from points. As each item is
 * created, OnRewardItemAdded looks up its reward by index in the stored list and gives it an
 * earned look: rank items show their rank as reached, and point items show neither lock nor
 * checkmark.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.main.pointevents.view.views
{
    public class PointEventRewardDialogView : DialogScreenView
    {
        /// <summary>
        /// GetDescription compares these ids with the event type id to choose the localization key.
        /// </summary>
        private const int DAILY_EVENT_ID = 130000001;
        private const int WEEKLY_EVENT_ID = 130000002;
        private const int ALLIANCE_EVENT_ID = 130000003;

        [UnityEngine.SerializeField]
        protected Button CollectButton;
        [UnityEngine.SerializeField]
        protected TextLocalizer Description;
        [UnityEngine.SerializeField]
        protected RewardsView Rewards;

        /// <summary>
        /// SetRewards assigns this list before calling Rewards.Init, so item callbacks can index
        /// into it with the rewardIndex they receive.
        /// </summary>
        private List<PointEventRewardVO> rewards;

        public void Init(List<PointEventRewardVO> gainedRewards, int earnedMightPoints, int pointEventTypeId, bool isRankReward)
        {
            SetRewards(gainedRewards);
            var descriptionVo = GetDescription(gainedRewards, earnedMightPoints, pointEventTypeId, isRankReward);
            if (descriptionVo != null)
            {
                Description.LoadFromVO(descriptionVo);
            }
        }

        public void SetRewards(List<PointEventRewardVO> pointEventRewards)
        {
            rewards = pointEventRewards;
            Rewards.Init((from reward in pointEventRewards select reward.Reward).ToList());
        }

        #region systemevents

        protected override void Awake()
        {
            base.Awake();
            CollectButton.onClick.AddListener(OnCloseButtonClicked);
            Rewards.RewardItemAdded += OnRewardItemAdded;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            CollectButton.onClick.RemoveListener(OnCloseButtonClicked);
            Rewards.RewardItemAdded -= OnRewardItemAdded;
        }
        #endregion

        /// <summary>
        /// Threshold rewards put the highest RequiredPoints among the gained rewards into {AMOUNT};
        /// for example, rewards needing 100, 250 and 500 give 500. Rank rewards put
        /// earnedMightPoints there instead. An empty list makes Max throw
        /// InvalidOperationException, so the threshold path needs at least one reward.
        /// </summary>
        private TextLocalizeVO GetDescription(List<PointEventRewardVO> gainedRewards, int earnedMightPoints, int typeEventId, bool isRankReward)
        {
            if (!isRankReward)
            {
                var descriptionKey = string.Empty;
                switch (typeEventId)
                {
                    case DAILY_EVENT_ID:
                        descriptionKey = "event_pointEvent_reward_threshold";
                        break;
                    case WEEKLY_EVENT_ID:
                        descriptionKey = "event_pointEvent_reward_thresholdWeekly";
                        break;
                    case ALLIANCE_EVENT_ID:
                        descriptionKey = "event_pointEvent_reward_thresholdAlliance";
                        break;
                }
                long maxPoints = gainedRewards.Max(reward => reward.RequiredPoints);
                return new TextLocalizeVO
                {
                    TextId = descriptionKey,
                    Replacements = new Hashtable
                    {
                        {"{AMOUNT}", maxPoints}
                    }
                };
            }
            else
            {
                var descriptionKey = string.Empty;
                switch (typeEventId)
                {
                    case DAILY_EVENT_ID:
                        descriptionKey = "event_pointEvent_reward_rankBased";
                        break;
                    case WEEKLY_EVENT_ID:
                        descriptionKey = "event_pointEvent_reward_rankBasedWeekly";
                        break;
                    case ALLIANCE_EVENT_ID:
                        descriptionKey = "event_pointEvent_reward_rankBasedAlliance";
                        break;
                }
                return new TextLocalizeVO
                {
                    TextId = descriptionKey,
                    Replacements = new Hashtable
                    {
                        {"{AMOUNT}", earnedMightPoints}
                    }
                };
            }
        }
        /// <summary>
        /// Setting the current rank equal to the required rank makes RankRewardItemView show its
        /// active indicator whenever the required rank is positive; for example, 3 and 3 pass its
        /// check that the rank is between 1 and the requirement. Point items get LockState.None,
        /// which hides lock and checkmark while a positive requirement is still shown.
        /// </summary>
        private void OnRewardItemAdded(RewardItemView view, int rewardIndex)
        {
            var reward = rewards[rewardIndex];
            var rankRewardItemView = view.GetComponent<RankRewardItemView>();
            if (rankRewardItemView != null)
            {
                rankRewardItemView.SetRequiredRank(reward.RequiredRank);
                rankRewardItemView.SetCurrentRank(reward.RequiredRank);
            }

            var pointRewardItemView = view.GetComponent<PointRewardItemView>();
            if (pointRewardItemView != null)
            {
                pointRewardItemView.SetRequiredPoints(reward.RequiredPoints);
                pointRewardItemView.SetLockState(PointRewardItemView.LockState.None);
            }
        }
    }
}
