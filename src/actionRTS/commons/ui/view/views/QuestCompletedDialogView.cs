/*
 * Shows a finished quest's title and rewards and turns the collect tap into one call of the
 * caller's action. The collect button is switched off on tap and back on by SetProperties, so each
 * fill of the dialog allows one collect. Instance gives other code access to the live dialog
 * between Awake and OnDestroy.
 */
using System;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.model.quests;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    /// <summary>
    /// Shown when a quest is done: its title and rewards, and the button that collects them.
    /// </summary>
    public class QuestCompletedDialogView : DialogScreenView
    {
        public static QuestCompletedDialogView Instance { get; private set; }

        public TextLocalizer QuestTitle;
        public RewardsView Rewards;
        public Button ButtonCollect;

        protected override void Awake()
        {
            Instance = this;
            base.Awake();
        }

        protected override void OnDestroy()
        {
            // Cleared only if still pointing here, so destroying an older dialog leaves a newer
            // Instance in place.
            if (Instance == this)
            {
                Instance = null;
            }
            base.OnDestroy();
        }

        public void SetCallbacks(Action onCollect)
        {
            ButtonCollect.onClick.AddListener(() =>
            {
                // One collect per dialog: the button stays off until the dialog closes.
                ButtonCollect.interactable = false;
                onCollect();
            });
        }

        public void SetProperties(QuestCompletedDialogPropertiesVO properties)
        {
            IQuestModel quest = properties.Quest;
            // Re-enabled before the null check, so even a fill without a quest makes the button
            // usable again.
            ButtonCollect.interactable = true;
            if (quest == null)
            {
                return;
            }
            QuestTitle.Text = quest.ObjectiveTitle;
            // The special reward is passed to the rewards view separately from the normal reward
            // list.
            Rewards.Init(quest.GetRewards(), quest.GetSpecialReward());
        }
    }
}
