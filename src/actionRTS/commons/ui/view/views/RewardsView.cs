/*
 * Lays out a reward list. Ordinary rewards come from two pools, one for consumable and one for
 * non-consumable items, and a single highlighted reward goes into one of two placeholders chosen
 * by whether it is consumable. Init always clears the previous content through Clean, then builds
 * the highlighted reward, then the list. Each list item is reported through RewardItemAdded after
 * it is initialized, so subscribers can decorate it.
 */
using System.Collections.Generic;

using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;

using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class RewardsView : MonoBehaviour
    {
        public GameObjectPool RewardItemPool;
        public GameObjectPool ConsumableRewardItemPool;
        public Placeholder SpecialRewardPlaceholder;
        public Placeholder ConsumableRewardPlaceholder;

        /// <summary>
        /// The index is the item's position in the rewards list, not among shown items, so indexes
        /// skip when consumable rewards have no pool.
        /// </summary>
        public event System.Action<RewardItemView, int> RewardItemAdded;

        /// <summary>
        /// Clean deinitializes the placeholders but does not reset these fields; each one is
        /// replaced when its placeholder is filled again.
        /// </summary>
        private RewardItemView specialRewardItemView;

        private RewardItemView consumableRewardItemView;

        public void Clean()
        {
            if (this.SpecialRewardPlaceholder != null)
            {
                this.SpecialRewardPlaceholder.Deinit();
            }
            if (this.ConsumableRewardPlaceholder != null)
            {
                this.ConsumableRewardPlaceholder.Deinit();
            }

            // RewardItemPool is required here and in Awake, while the consumable pool and both
            // placeholders are optional.
            this.RewardItemPool.ReturnAll();
            if (this.ConsumableRewardItemPool != null)
                this.ConsumableRewardItemPool.ReturnAll();
        }

        public void Init(IList<RewardVO> rewards, RewardVO specialReward = null)
        {
            Clean();

            if (specialReward != null)
            {
                // A consumable highlighted reward goes to the consumable placeholder and any other
                // to the special placeholder; only one of them is filled per call.
                if (specialReward.IsConsumable)
                {
                    CreateConsumableReward((view) => view.Init(specialReward));
                }
                else
                {
                    CreateSpecialReward((view) => view.Init(specialReward));
                }
            }
            if (rewards != null)
            {
                CreateRewards(rewards, (view, item) => view.Init(item));
            }
        }

        protected void Awake()
        {
            // Pool templates and placeholders start hidden; a placeholder is activated only when a
            // highlighted reward is created for it.
            this.RewardItemPool.Template.SetActive(false);
            if (this.ConsumableRewardItemPool != null && this.ConsumableRewardItemPool.Template != null)
                this.ConsumableRewardItemPool.Template.SetActive(false);
            if (this.SpecialRewardPlaceholder != null)
            {
                this.SpecialRewardPlaceholder.gameObject.SetActive(false);
            }
            if (this.ConsumableRewardPlaceholder != null)
            {
                this.ConsumableRewardPlaceholder.gameObject.SetActive(false);
            }
        }

        private void CreateRewards(IList<RewardVO> rewards, System.Action<RewardItemView, RewardVO> initAction)
        {
            // Trace: for rewards [A non-consumable, B consumable] with no consumable pool, A gets
            // a view raised with index 0 and B gets nothing.
            for (int i = 0; i < rewards.Count; i++)
            {
                RewardVO reward = rewards[i];
                RewardItemView view = null;
                if (reward.IsConsumable)
                {
                    if (this.ConsumableRewardItemPool != null)
                        view = this.ConsumableRewardItemPool.Get<RewardItemView>();
                }
                else
                {
                    view = this.RewardItemPool.Get<RewardItemView>();
                }

                if (view != null)
                {
                    initAction(view, reward);
                    OnRewardItemAdded(view, i);
                }
            }
        }

        private void CreateSpecialReward(System.Action<RewardItemView> initAction)
        {
            if (this.SpecialRewardPlaceholder != null)
            {
                this.SpecialRewardPlaceholder.gameObject.SetActive(true);
                // If Placeholder.Init returns null, the placeholder stays active but no view is
                // initialized.
                this.specialRewardItemView = this.SpecialRewardPlaceholder.Init<RewardItemView>();
                if (this.specialRewardItemView != null)
                {
                    initAction(this.specialRewardItemView);
                }
            }
            else
            {
                Debug.LogWarning("No placeholder set for special reward, can't display special reward.", this);
            }
        }

        private void CreateConsumableReward(System.Action<RewardItemView> initAction)
        {
            if (this.ConsumableRewardPlaceholder != null)
            {
                this.ConsumableRewardPlaceholder.gameObject.SetActive(true);
                this.consumableRewardItemView = this.ConsumableRewardPlaceholder.Init<RewardItemView>();
                if (this.consumableRewardItemView != null)
                {
                    initAction(this.consumableRewardItemView);
                }
            }
            else
            {
                Debug.LogWarning("No placeholder set for special reward, can't display special reward.", this);
            }
        }

        /// <summary>
        /// Copying the delegate to a local before the null check means a handler removed between
        /// the check and the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnRewardItemAdded(RewardItemView rewardItem, int rewardIndex)
        {
            var handler = this.RewardItemAdded;
            if (handler != null)
            {
                handler(rewardItem, rewardIndex);
            }
        }
    }
}
