/*
 * Drives the stage dialog from a properties object. SetCallbacks stores the close, cancel and
 * start actions. SetProperties fills the texts, decides whether hard is unlocked, rebuilds the
 * unit buttons from a pool and then selects a difficulty. Each difficulty selection relights the
 * stars and rebuilds the rewards for that difficulty. The two toggles feed back into
 * SelectDifficulty, and the start button hands the selected difficulty to the stored callback. A
 * static Instance points at the last awakened dialog.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.sagamap.view.mediators.ui.vos;
using com.elroria.actionRTS.ui.view.views;
using Core.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.sagamap.view.views.ui
{
    /// <summary>
    /// Dialog of one saga map stage: name, earned stars, rewards of the chosen difficulty, the units
    /// that may go into battle, and the start button (for a locked stage, the locked info instead). Hard difficulty is
    /// offered once all normal stars are earned.
    /// </summary>
    public class SagaMapStageDialogView : DialogScreenView
    {
        /// <summary>
        /// Earned normal stars must reach this count before hard can be chosen.
        /// </summary>
        public const int MaxStars = 3;

        [SerializeField]
        protected Text TitleText;

        [SerializeField]
        protected Button CloseButton;

        [SerializeField]
        protected Button CancelButton;

        [SerializeField]
        protected Button OkButton;

        [SerializeField]
        protected GameObject OkButtonArrow;

        [SerializeField]
        protected Toggle NormalToggle;

        [SerializeField]
        protected Toggle HardToggle;

        [SerializeField]
        protected GameObject[] Stars;

        [SerializeField]
        protected RewardsView Rewards;

        [SerializeField]
        protected GameObject OfflineHint;

        [SerializeField]
        protected Text AllowedUnitsText;

        [SerializeField]
        protected Text LockedInfoText;

        [SerializeField]
        protected GameObjectPool UnitButtonPool = new GameObjectPool();

        /// <summary>
        /// Set by SetCallbacks; a click before that does nothing, because Invoke and OnOkClicked
        /// skip null actions.
        /// </summary>
        private Action onClose;
        private Action onCancel;
        private Action<BattleDifficulty> onOk;
        private Action<int> onUnitInfoClicked;
        /// <summary>
        /// Null until SetProperties runs; SelectDifficulty and GetStars both treat null as no data.
        /// </summary>
        private SagaMapStageDialogPropertiesVO properties;

        public static SagaMapStageDialogView Instance { get; private set; }

        public BattleDifficulty SelectedDifficulty { get; private set; }

        public bool IsHardUnlocked { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            Instance = this;
            // The lambdas read the fields when a click happens, so callbacks set after Awake still
            // take effect.
            AddClick(CloseButton, () => Invoke(onClose));
            AddClick(CancelButton, () => Invoke(onCancel));
            AddClick(OkButton, OnOkClicked);
            if (NormalToggle != null)
            {
                // Only a toggle turning on selects a difficulty, and the other toggle's off event
                // is ignored. SelectDifficulty sets both toggles' isOn, which can call it again
                // with the same difficulty; that nested call finds the toggles already set and
                // ends.
                NormalToggle.onValueChanged.AddListener(isOn => { if (isOn) SelectDifficulty(BattleDifficulty.NORMAL); });
            }

            if (HardToggle != null)
            {
                HardToggle.onValueChanged.AddListener(isOn => { if (isOn) SelectDifficulty(BattleDifficulty.HARD); });
            }

            if (OkButtonArrow != null)
            {
                // Hidden at start; only ShowOkButtonArrow shows it, and a start click hides it
                // again.
                OkButtonArrow.SetActive(false);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (Instance == this)
            {
                Instance = null;
            }
        }

        public void SetCallbacks(Action onCloseCallback, Action onCancelCallback, Action<BattleDifficulty> onOkCallback)
        {
            onClose = onCloseCallback;
            onCancel = onCancelCallback;
            onOk = onOkCallback;
        }

        public void SetProperties(SagaMapStageDialogPropertiesVO newProperties, Action<int> onUnitInfoClickedCallback)
        {
            properties = newProperties;
            onUnitInfoClicked = onUnitInfoClickedCallback;

            if (TitleText != null && properties.LevelName != null)
            {
                TitleText.text = Localize.Text(properties.LevelName.TextId, properties.LevelName.Replacements);
            }

            // Three normal stars unlock hard; with two, the hard toggle stays non-interactable.
            IsHardUnlocked = GetStars(BattleDifficulty.NORMAL) >= MaxStars;
            if (HardToggle != null)
            {
                HardToggle.interactable = IsHardUnlocked;
            }

            if (OfflineHint != null)
            {
                OfflineHint.SetActive(properties.IsOffline);
            }

            if (AllowedUnitsText != null)
            {
                AllowedUnitsText.text = properties.AllowedUnitAmount.ToString();
            }

            // A locked stage shows why it can't be started, and its start button doesn't answer.
            if (LockedInfoText != null)
            {
                LockedInfoText.gameObject.SetActive(!properties.IsUnlocked);
                LockedInfoText.text = Localize.Text("stageDialog_stageLocked_info");
            }

            if (OkButton != null)
            {
                OkButton.interactable = properties.IsUnlocked;
            }

            ShowUnits();
            // A stored hard difficulty falls back to normal while hard is locked; SelectDifficulty
            // repeats this check for every other caller.
            SelectDifficulty(properties.SelectedDifficulty == BattleDifficulty.HARD && IsHardUnlocked ? BattleDifficulty.HARD : BattleDifficulty.NORMAL);
        }

        /// <summary>
        /// Tutorial pointer at the start button.
        /// </summary>
        public void ShowOkButtonArrow()
        {
            if (OkButtonArrow != null)
            {
                OkButtonArrow.SetActive(true);
            }
        }

        public void SelectDifficulty(BattleDifficulty difficulty)
        {
            // Covers both outside calls and the hard toggle, so hard can never be selected while
            // locked.
            if (difficulty == BattleDifficulty.HARD && !IsHardUnlocked)
            {
                difficulty = BattleDifficulty.NORMAL;
            }

            SelectedDifficulty = difficulty;
            if (NormalToggle != null)
            {
                NormalToggle.isOn = difficulty == BattleDifficulty.NORMAL;
            }

            if (HardToggle != null)
            {
                HardToggle.isOn = difficulty == BattleDifficulty.HARD;
            }

            // Before SetProperties only the toggles change; stars and rewards wait for data.
            if (properties == null)
            {
                return;
            }

            int stars = GetStars(difficulty);
            if (Stars != null)
            {
                for (int i = 0; i < Stars.Length; i++)
                {
                    if (Stars[i] != null)
                    {
                        // With 2 stars the first two star objects are lit and the rest are hidden.
                        Stars[i].SetActive(i < stars);
                    }
                }
            }

            if (Rewards != null)
            {
                List<RewardVO> rewards = null;
                if (properties.Rewards != null)
                {
                    // A difficulty with no entry leaves rewards null, which becomes an empty list,
                    // so the view is cleaned and shows nothing instead of the rewards of the
                    // previous difficulty.
                    properties.Rewards.TryGetValue(difficulty, out rewards);
                }

                Rewards.Clean();
                Rewards.Init(rewards ?? new List<RewardVO>());
            }
        }

        private void ShowUnits()
        {
            // Every pooled button is returned first, so repeated SetProperties calls do not pile
            // up old unit buttons.
            UnitButtonPool.ReturnAll();
            // With no unit list or no pool template, the unit area stays empty.
            if (properties.UnitInfoList == null || UnitButtonPool.Template == null)
            {
                return;
            }

            foreach (var unitInfo in properties.UnitInfoList)
            {
                GameObject item = UnitButtonPool.Get();
                if (item == null)
                {
                    continue;
                }

                // The id is captured per button, so each click reports its own unit.
                int unitEntityId = unitInfo.UnitEntityId;
                Text label = item.GetComponentInChildren<Text>();
                if (label != null)
                {
                    label.text = unitInfo.UnitName + " " + unitInfo.UnitLevel;
                }

                Button button = item.GetComponent<Button>();
                if (button != null)
                {
                    // Pooled objects are reused, so the old listener is removed before the new id
                    // is bound; otherwise one tap would report several units.
                    button.onClick.RemoveAllListeners();
                    button.onClick.AddListener(() =>
                    {
                        if (onUnitInfoClicked != null)
                        {
                            onUnitInfoClicked(unitEntityId);
                        }
                    });
                }
            }
        }

        private int GetStars(BattleDifficulty difficulty)
        {
            int stars;
            // Missing properties, a missing star map and a missing difficulty entry all count as 0
            // stars; unlike the stage button, this value is not clamped.
            if (properties == null || properties.EarnedStars == null || !properties.EarnedStars.TryGetValue(difficulty, out stars))
            {
                return 0;
            }

            return stars;
        }

        private void OnOkClicked()
        {
            // A start click also removes the tutorial pointer.
            if (OkButtonArrow != null)
            {
                OkButtonArrow.SetActive(false);
            }

            if (onOk != null)
            {
                onOk(SelectedDifficulty);
            }
        }

        private static void AddClick(Button button, UnityEngine.Events.UnityAction action)
        {
            if (button != null)
            {
                button.onClick.AddListener(action);
            }
        }

        private static void Invoke(Action action)
        {
            if (action != null)
            {
                action();
            }
        }
    }
}
