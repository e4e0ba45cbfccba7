/*
 * Shows the detailed result of a finished battle: a title, earned stars, unit experience cards,
 * and either rewards or a warning. Callers wire the three buttons through Init, then fill the
 * dialog with SetProperties. SetProperties hides the sections first and lets SetTexts, SetUnits,
 * SetWarning, SetRewards and SetStars turn on only the ones that fit the battle state. Instance
 * exposes the live dialog between Awake and OnDestroy. Unit cards are cloned from a hidden
 * template and kept in a list so the next fill can destroy them.
 */
using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.commons.ui.view.views;
using UnityEngine.Events;
using Core.Configurations.Vos;
using com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos;
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.localization.view.views;
using Core;
using Core.Configurations;
using Core.Localization;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl
{
    public class BattleDetailDialogView : DialogScreenView
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so it is null whenever no dialog exists. If two
        /// dialogs awaken, the later one is held.
        /// </summary>
        public static BattleDetailDialogView Instance { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            // The template is kept hidden so it never shows as a card itself. SetUnits activates
            // each clone.
            UnitInfoViewTemplate.gameObject.SetActive(false);
            Instance = this;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Instance = null;
        }

        [SerializeField]
        public Button ButtonGoToBase;
        [SerializeField]
        public Button ButtonGoToMap;

        [SerializeField]
        protected Button ButtonHelp;
        [SerializeField]
        protected Sprite HardStarSprite;
        [SerializeField]
        protected GameObject LootContainer;
        [SerializeField]
        protected GameObject MiddleStarLighting;
        [SerializeField]
        protected Sprite NormalStarSprite;
        [SerializeField]
        protected GameObject OverviewContainer;
        [SerializeField]
        protected GameObject DefeatContainer;
        [SerializeField]
        protected GameObject ScoreContainer;
        [SerializeField]
        protected Sprite PvpStarSprite;
        [SerializeField]
        protected RewardsView Rewards;
        [SerializeField]
        protected Image[] Stars;
        [SerializeField]
        protected TextLocalizer SubTitleText;
        [SerializeField]
        protected TextLocalizer TitleText;
        [SerializeField]
        protected UnitInfoGainedXpView UnitInfoViewTemplate;
        [SerializeField]
        protected GridLayoutGroup UnitsGroup;
        [SerializeField]
        protected GameObject WarningContainer;
        [SerializeField]
        protected TextLocalizer WarningText;
        public BattleType BattleType { get; private set; }
        private readonly List<UnitInfoGainedXpView> UnitInfoViews = new List<UnitInfoGainedXpView>();

        /// <summary>
        /// Listeners are added and never removed, so each extra Init call makes a click run its
        /// callback one more time.
        /// </summary>
        public void Init(Action onGoToBase, Action onGoToMap, Action onShowHelp)
        {
            ButtonGoToBase.onClick.AddListener(() => onGoToBase());
            ButtonGoToMap.onClick.AddListener(() => onGoToMap());
            ButtonHelp.onClick.AddListener(() => onShowHelp());
        }

        public void SetProperties(BattleDetailDialogPropertiesVO battleDetailProperties)
        {
            BattleType = battleDetailProperties.BattleType;
            // Only Pvp battles hide the go-to-map button.
            ButtonGoToMap.gameObject.SetActive(BattleType != BattleType.Pvp);

            // Resetting these sections first keeps a reused dialog from showing sections left over
            // from an earlier battle.
            OverviewContainer.SetActive(false);
            WarningContainer.SetActive(false);
            LootContainer.SetActive(false);
            DefeatContainer.SetActive(false);

            BattleState battleState = battleDetailProperties.BattleState;

            // SetTexts runs before the score branch and may already turn on the defeat section, or
            // the warning for an invalid battle.
            SetTexts(battleDetailProperties.BattleState);

            // Only won or lost battles show score, units, rewards and stars. Every other state
            // shows only the title and, if invalid, its warning.
            if (battleState == BattleState.PlayerWon || battleState == BattleState.PlayerLost)
            {
                ScoreContainer.SetActive(true);
                SetUnits(battleDetailProperties.Units);
                // SetWarning hides the overview that SetUnits may have just shown. For a
                // logged-out player, the disconnected warning therefore replaces both units and
                // loot.
                if (!battleDetailProperties.IsLoggedIn)
                {
                    SetWarning("alert_disconnected");
                }
                else
                {
                    SetRewards(battleDetailProperties.Rewards);
                }

                // A lost battle always shows zero stars, whatever StarsCollected holds.
                int stars = battleState == BattleState.PlayerWon ? battleDetailProperties.StarsCollected : 0;
                SetStars(stars, BattleType, battleDetailProperties.Difficulty);
            }
        }

        private void SetTexts(BattleState battleState)
        {
            // The subtitle starts hidden. SetStars shows it again only when at least one star was
            // earned.
            SubTitleText.gameObject.SetActive(false);
            switch (battleState)
            {
                case BattleState.PlayerWon:
                    TitleText.Text = "generic_battleResult_PlayerWon";
                    break;
                case BattleState.PlayerLost:
                    TitleText.Text = "generic_battleResult_PlayerLost";
                    DefeatContainer.SetActive(true);
                    break;
                case BattleState.InvalidBattle:
                    TitleText.Text = "generic_battleResult_InvalidBattle";
                    ScoreContainer.SetActive(false);
                    SetWarning("battleDetail_dialog_invalidBattle_description");
                    break;
                default:
                    // States without their own case get the enum name as the title text.
                    TitleText.Text = battleState.ToString();
                    break;
            }
        }

        /// <summary>
        /// Takes a text id, not display text. It shows the warning in place of both loot and unit
        /// overview.
        /// </summary>
        private void SetWarning(string messageTextId)
        {
            WarningText.Text = messageTextId;
            WarningContainer.SetActive(true);
            LootContainer.SetActive(false);
            OverviewContainer.SetActive(false);
        }

        private Sprite GetStarSprite(BattleType type, BattleDifficulty difficulty)
        {
            // Pvp always uses the Pvp sprite. Other types use the hard sprite for HARD and the
            // normal sprite for every other difficulty.
            if (type == BattleType.Pvp)
            {
                return PvpStarSprite;
            }

            switch (difficulty)
            {
                case BattleDifficulty.HARD:
                    return HardStarSprite;
                default:
                    return NormalStarSprite;
            }
        }

        private void SetRewards(List<RewardVO> rewardVos)
        {
            LootContainer.SetActive(true);
            Rewards.Init(rewardVos, null);
        }

        private void SetStars(int starAmount, BattleType type, BattleDifficulty difficulty)
        {
            // Hides all stars first, then shows the first starAmount of them. The count is capped
            // at the array, so 5 stars with 3 images shows 3.
            for (int i = 0; i < Stars.Length; i++)
            {
                Stars[i].gameObject.SetActive(false);
            }

            Sprite starSprite = GetStarSprite(type, difficulty);
            for (int i = 0; i < starAmount && i < Stars.Length; i++)
            {
                Image star = Stars[i];
                star.sprite = starSprite;
                star.gameObject.SetActive(true);
            }

            // The middle lighting appears only from two stars up.
            MiddleStarLighting.gameObject.SetActive(starAmount > 1);

            SubTitleText.gameObject.SetActive(starAmount > 0);
            SubTitleText.Text = "battleDetail_dialog_text";
            // Fills the {STARAMOUNT} placeholder of the subtitle with the locale-formatted count.
            SubTitleText.AddReplacement("{STARAMOUNT}", Localize.Number(starAmount));
        }

        private void SetUnits(List<UnitInfoGainedXpVO> unitVos)
        {
            // Destroys the cards from the previous fill. The null check skips entries Unity
            // already destroyed, since those compare equal to null.
            for (int i = 0; i < UnitInfoViews.Count; i++)
            {
                UnitInfoGainedXpView unitInfoView = UnitInfoViews[i];
                if (unitInfoView != null)
                {
                    Destroy(unitInfoView.gameObject);
                }
            }

            UnitInfoViews.Clear();

            if (unitVos != null)
            {
                for (int i = 0; i < unitVos.Count; i++)
                {
                    UnitInfoGainedXpVO data = unitVos[i];

                    UnitInfoGainedXpView instance = Instantiate(UnitInfoViewTemplate);
                    // Passing false keeps the template's local layout values under the grid. The
                    // scale is forced back to one after reparenting.
                    instance.transform.SetParent(UnitsGroup.transform, false);
                    instance.transform.localScale = Vector3.one;
                    instance.gameObject.SetActive(true);

                    instance.SetProperties(data);

                    UnitInfoViews.Add(instance);

                    // The overview appears only once at least one card exists, so a null or empty
                    // list leaves it hidden.
                    if (!OverviewContainer.activeSelf)
                    {
                        OverviewContainer.SetActive(true);
                    }
                }
            }
        }
    }
}
