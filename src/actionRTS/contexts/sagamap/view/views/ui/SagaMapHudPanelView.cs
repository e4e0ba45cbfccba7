/*
 * Shows the star totals as current/max text and the retention chest quest's capped progress, and
 * turns a tap on the chest into an OpenRetentionChest event that carries the quest's id.
 * SetRetentionChestQuest keeps the quest, so the click handler sends the id of the most recently
 * set quest; with no quest set, a tap raises nothing. Every referenced UI element is null-checked
 * before use.
 */
using System;
using com.elroria.actionRTS.contexts.main.model.quests;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.sagamap.view.views.ui
{
    /// <summary>
    /// Saga map HUD: normal and hard star totals, and the retention chest quest with its progress;
    /// tapping the chest asks to open it.
    /// </summary>
    public class SagaMapHudPanelView : PanelScreenView
    {
        [SerializeField]
        protected Text NormalStarsText;

        [SerializeField]
        protected Text HardStarsText;

        [SerializeField]
        protected GameObject RetentionChest;

        [SerializeField]
        protected Button RetentionChestButton;

        [SerializeField]
        protected Text RetentionChestProgressText;

        [SerializeField]
        protected Slider RetentionChestProgressBar;

        [SerializeField]
        protected GameObject RetentionChestCompleteMarker;

        private IQuestModel retentionChestQuest;

        public event Action<int> OpenRetentionChest;

        public IQuestModel RetentionChestQuest
        {
            get { return retentionChestQuest; }
        }

        protected override void Awake()
        {
            base.Awake();
            if (RetentionChestButton != null)
            {
                // Subscribed once in Awake; the handler reads the quest when the click happens,
                // not when the subscription is made.
                RetentionChestButton.onClick.AddListener(OnRetentionChestClicked);
            }
        }

        public void SetNormalStars(int current, int max)
        {
            if (NormalStarsText != null)
            {
                // For 7 of 30 stars the label reads 7/30; nothing is clamped, so current may
                // exceed max.
                NormalStarsText.text = current + "/" + max;
            }
        }

        public void SetHardStars(int current, int max)
        {
            if (HardStarsText != null)
            {
                HardStarsText.text = current + "/" + max;
            }
        }

        /// <summary>
        /// Shows the quest's progress, or hides the chest when there is no retention quest.
        /// </summary>
        public void SetRetentionChestQuest(IQuestModel quest)
        {
            retentionChestQuest = quest;
            if (RetentionChest != null)
            {
                // Hidden for a null quest; the text, bar and marker keep their last values because
                // the method returns right after.
                RetentionChest.SetActive(quest != null);
            }

            if (quest == null)
            {
                return;
            }

            // Progress above the requirement is capped: 12 of 10 shows as 10/10 with a full bar.
            long current = Math.Min(quest.CurrentValue, quest.RequiredValue);
            if (RetentionChestProgressText != null)
            {
                RetentionChestProgressText.text = current + "/" + quest.RequiredValue;
            }

            if (RetentionChestProgressBar != null)
            {
                // The float cast keeps 3 of 4 at 0.75 instead of integer 0; a requirement of 0 or
                // less shows a full bar rather than dividing by zero.
                RetentionChestProgressBar.value = quest.RequiredValue > 0 ? (float)current / quest.RequiredValue : 1f;
            }

            if (RetentionChestCompleteMarker != null)
            {
                RetentionChestCompleteMarker.SetActive(quest.IsComplete);
            }
        }

        private void OnRetentionChestClicked()
        {
            // The event is copied into a local before the null check and the call, so both use the
            // same handler.
            Action<int> handler = OpenRetentionChest;
            if (handler != null && retentionChestQuest != null)
            {
                handler(retentionChestQuest.Id);
            }
        }
    }
}
