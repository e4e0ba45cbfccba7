/*
 * Fills one quest entry from a quest model and reports show-me taps with this view to the callback
 * from Init. Entries may be reused: Init rewrites the id, title, progress, markers and button on
 * each call, while a null description leaves the previous one in place.
 */
using System;
using com.elroria.actionRTS.contexts.main.model.quests;
using com.elroria.actionRTS.localization.view.views;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    /// <summary>
    /// One quest in the quest dialog: title, objective, progress and an optional "show me" button.
    /// </summary>
    public class QuestInfoView : MonoBehaviour
    {
        public TextLocalizer Title;
        public TextLocalizer Description;
        public Text Progress;
        public Slider ProgressBar;
        public Button ShowMeButton;
        public GameObject ShowMeButtonHighlightArea;
        public GameObject CompletedMarker;

        private Action<QuestInfoView> onShowMe;

        /// <summary>
        /// Id of the quest last passed to Init, for callers that get this view back from a show-me
        /// tap.
        /// </summary>
        public int QuestId { get; private set; }

        public void Init(IQuestModel quest, Action<QuestInfoView> showMeCallback)
        {
            QuestId = quest.Id;
            onShowMe = showMeCallback;

            Title.Text = quest.ObjectiveTitle;
            if (quest.ObjectiveDescription != null)
            {
                Description.LoadFromVO(quest.ObjectiveDescription);
            }
            // The text caps the current value at the required one: 12 of 10 shows "10/10".
            Progress.text = Math.Min(quest.CurrentValue, quest.RequiredValue) + "/" + quest.RequiredValue;
            // A required value of 0 or less shows a full bar instead of dividing by it; otherwise
            // the ratio is clamped to 0..1, e.g. 3 of 4 gives 0.75.
            ProgressBar.value = quest.RequiredValue > 0 ? Mathf.Clamp01((float)quest.CurrentValue / quest.RequiredValue) : 1f;
            if (CompletedMarker != null)
            {
                CompletedMarker.SetActive(quest.IsComplete);
            }

            // Show me is offered only for quests that ask for it and are not yet complete.
            ShowMeButton.gameObject.SetActive(quest.ShowShowMeButton && !quest.IsComplete);
            // Removing old listeners keeps a reused entry from calling back more than once per
            // tap.
            ShowMeButton.onClick.RemoveAllListeners();
            ShowMeButton.onClick.AddListener(OnShowMeClicked);
        }

        private void OnShowMeClicked()
        {
            if (onShowMe != null)
            {
                onShowMe(this);
            }
        }
    }
}
