/*
 * Fills a player level-up dialog with the new level, the rewards minus Defense-type rewards, and
 * one row per unlock. Unlock rows are cloned from a template that Awake hides. PopulateUnlocks
 * sorts the unlocks by a numeric score, highest first, and drops any UPGRADE whose building also
 * appears as NEW_BUILDING, before creating the rows. PlayerLevelUpUnlockView sets up one row, its
 * icon, texts and popover, from a single unlock.
 */
using System;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons.ui.view.views.vos;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.popovers.view.views;
using com.elroria.actionRTS.localization.utils;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using com.elroria.assetbundle.assetprovider;
using Core.Localization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class PlayerLevelUpDialogView : DialogScreenView
    {
        [SerializeField]
        public Button CollectButton;
        [SerializeField]
        protected Button CloseButton;
        [SerializeField]
        protected NumberLocalizer LevelText;
        [SerializeField]
        protected RewardsView Rewards;
        [SerializeField]
        protected PlayerLevelUpUnlockView UnlockTemplate;

        /// <summary>
        /// Set in Awake, so it refers to the most recently awakened dialog.
        /// </summary>
        public static PlayerLevelUpDialogView Instance { get; private set; }

        /// <summary>
        /// Missing buttons are skipped; each call adds another listener.
        /// </summary>
        public void SetCallbacks(UnityAction onClose, UnityAction onCollect)
        {
            if (CloseButton != null)
            {
                CloseButton.onClick.AddListener(onClose);
            }

            if (CollectButton != null)
            {
                CollectButton.onClick.AddListener(onCollect);
            }
        }

        public void SetProperties(PlayerLevelUpDialogPropertiesVO properties)
        {
            SetLevel(properties.Level);

            if (properties.Rewards != null)
            {
                Rewards.Init(properties.Rewards.Where(reward => reward.RewardType != RewardType.Defense).ToList());
            }

            if (properties.Unlocks != null)
            {
                PopulateUnlocks(properties.Unlocks);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            Instance = this;

            UnlockTemplate.gameObject.SetActive(false);
        }

        private void SetLevel(int level)
        {
            LevelText.Value = level;
        }

        /// <summary>
        /// The caller's list is sorted and filtered in place, and each call appends new rows under
        /// the template's parent.
        /// </summary>
        public void PopulateUnlocks(List<PlayerLevelUnlockVO> propertiesUnlocks)
        {
            propertiesUnlocks.Sort(CompareUnlockVos);

            propertiesUnlocks = FilterRedundancies(propertiesUnlocks);

            for (int i = 0; i < propertiesUnlocks.Count; i++)
            {
                var view = Instantiate(UnlockTemplate);
                view.Init(propertiesUnlocks[i]);
                view.transform.SetParent(UnlockTemplate.transform.parent, false);
                view.transform.localScale = Vector3.one;
                view.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Throws from Dictionary.Add if two NEW_BUILDING entries share a BuildingId. It walks
        /// backwards so that RemoveAt does not shift entries not yet visited, and it returns the
        /// same list object.
        /// </summary>
        private List<PlayerLevelUnlockVO> FilterRedundancies(List<PlayerLevelUnlockVO> list)
        {
            var addedBuildings = new Dictionary<int, PlayerLevelUnlockVO>();

            for (var i = 0; i < list.Count; i++)
            {
                if (list[i].Type == PlayerLevelUnlockType.NEW_BUILDING)
                {
                    addedBuildings.Add(list[i].BuildingId, list[i]);
                }
            }

            for (var j = list.Count - 1; j >= 0; j--)
            {
                var unlock = list[j];
                if (unlock.Type == PlayerLevelUnlockType.UPGRADE && addedBuildings.ContainsKey(unlock.BuildingId))
                {
                    list.RemoveAt(j);
                }
            }

            return list;
        }

        private int CompareUnlockVos(PlayerLevelUnlockVO x, PlayerLevelUnlockVO y)
        {
            var valueX = CalculateSortValueForUnlock(x);
            var valueY = CalculateSortValueForUnlock(y);

            // Reversed subtraction sorts descending: x at 110030 and y at 100021 give -10009, so x
            // comes first. The scores stay far below int limits.
            return valueY - valueX;
        }

        /// <summary>
        /// Base buildings and defenses (any defense type but rating object) rank above everything else, new ones before upgrades, then by
        /// level, defense breaking ties; e.g. new building level 3 = 100000 + 10000 + 30 = 110030.
        /// Other items get 10000, plus 1000 for additions, plus level.
        /// </summary>
        private int CalculateSortValueForUnlock(PlayerLevelUnlockVO unlockVO)
        {
            var value = 0;

            if (unlockVO.BuildingType == BuildingType.Base || unlockVO.DefenseType != DefenseType.RatingObject)
            {
                value += 100000;
                if (unlockVO.Type == PlayerLevelUnlockType.NEW_BUILDING)
                    value += 10000;

                value += unlockVO.Level * 10;

                // For example, two new level 3 entries score 110030 for a base with RatingObject
                // defense type and 110031 for a defense, so the defense sorts first.
                if (unlockVO.DefenseType != DefenseType.RatingObject)
                    value += 1;
            }
            else
            {
                value += 10000;

                // An addition at level 2 scores 11002, above any other level 5 item at 10005.
                if (unlockVO.Type == PlayerLevelUnlockType.ADDITION)
                    value += 1000;

                value += unlockVO.Level;
            }

            return value;
        }
    }


    public class PlayerLevelUpUnlockView : MonoBehaviour
    {
        [SerializeField]
        protected Image Icon;
        [SerializeField]
        protected TextLocalizer TopText;
        [SerializeField]
        protected GameObject UpdateArrowIcon;
        [SerializeField]
        protected GameObject TopFrame;
        [SerializeField]
        protected TextLocalizer TextNewBuildingText;
        [SerializeField]
        protected TextLocalizer DefenseItemsAddedText;
        [SerializeField]
        [Tooltip("Optional trigger for a popover that describes the reward.")]
        protected PopoverTriggerView PopoverTrigger;

        public void Awake()
        {
        }

        public void Init(PlayerLevelUnlockVO unlockVO)
        {
            // The icon is assigned in the callback once GetAsset delivers ImagesConfiguration.
            AssetProvider.Instance.GetAsset<ImagesConfiguration>("ImagesConfiguration", (config) => Icon.sprite = config.BuildingSprites.GetSprite(unlockVO.AssetName));
     
            TopText.AddReplacement("{0}", Localize.Number(unlockVO.Level));
            // The frame is hidden for upgrades, and which of the new building text, added items
            // text and arrow is shown depends on the type.
            TopFrame.SetActive(unlockVO.Type != PlayerLevelUnlockType.UPGRADE);

            TextNewBuildingText.gameObject.SetActive(unlockVO.Type == PlayerLevelUnlockType.NEW_BUILDING);
            DefenseItemsAddedText.gameObject.SetActive(unlockVO.Type == PlayerLevelUnlockType.ADDITION);
            UpdateArrowIcon.SetActive(unlockVO.Type == PlayerLevelUnlockType.UPGRADE);
            // The amount replacement is applied even when this text is hidden.
            DefenseItemsAddedText.AddReplacement("{0}", Localize.Number(unlockVO.Amount));

		    var headerTextId = LocalizeUtil.GetBuildingNameTextId(unlockVO.Name);

            if (PopoverTrigger != null)
            {
                PopoverTrigger.SetText(headerTextId);
            }
        }
    }
}
