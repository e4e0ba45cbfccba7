/*
 * Shows a prime-day reward list in a dialog. An optional special reward appears as a banner and is
 * left out of the regular list. Regular rewards are drawn from an object pool and tracked in a
 * list. SetProperties first returns the tracked items to the pool, so repeated calls reuse items
 * instead of piling them up.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Source.com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using com.elroria.assetbundle.assetprovider;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class PrimeDayRewardDialogView : DialogScreenView
    {
        [SerializeField]
        protected GameObject SpecialReward;
        [SerializeField]
        protected GameObjectPool RewardItemPool;
        [SerializeField]
        protected Button CloseButton;
        [SerializeField]
        protected TextLocalizer SpecialRewardBannerText;

        /// <summary>
        /// Tracks pooled items handed out by ShowRewards so Clean can return each of them.
        /// </summary>
        private readonly List<RewardItemView> rewardItemViews = new List<RewardItemView>();

        protected override void Awake()
        {
            base.Awake();
            SpecialReward.SetActive(false);
            // Hides the pool template so only items taken from the pool appear.
            RewardItemPool.Template.SetActive(false);
        }

        public void SetProperties(PrimeDaysDialogPropertiesVO properties)
        {
            Clean();
            ShowRewards(properties.PrimeDaysModel.Rewards,properties.PrimeDaysModel.SpecialRewardVO);
        }

        public void SetCallbacks(UnityAction onClose)
        {
            // Each call adds another listener.
            CloseButton.onClick.AddListener(onClose);
        }

        private void ShowRewards(List<RewardVO> rewards, PrimeDaySpecialRewardVO specialReward)
        {
            if (specialReward != null)
            {
                SpecialReward.SetActive(true);
                SpecialRewardBannerText.Text = specialReward.RewardDescriptionId;

                // Entries are read as DictionaryEntry, and each key and value is passed as its
                // ToString() text.
                foreach (DictionaryEntry replacement in specialReward.RewardDescriptionReplacements)
                {
                    SpecialRewardBannerText.AddReplacement(replacement.Key.ToString(), replacement.Value.ToString());
                }
            }
            
            for (int i = 0; i < rewards.Count; i++)
            {
                var reward = rewards[i];

                if (specialReward != null && reward.RewardId == specialReward.RewardId)
                {
                    continue;//this will be handled seperated from the rewardlist as a large special item
                }
                
                // A null from the pool skips that reward.
                var view = RewardItemPool.Get<RewardItemView>();
                if (view != null)
                {
                    view.Init(reward);
                    rewardItemViews.Add(view);
                }
            }
        }

        private void Clean()
        {
            SpecialReward.SetActive(false);
            
            for (int i = 0; i < rewardItemViews.Count; i++)
            {
                RewardItemPool.Return(rewardItemViews[i].gameObject);
            }

            rewardItemViews.Clear();
        }


    }
}
