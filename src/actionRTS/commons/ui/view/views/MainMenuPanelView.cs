/*
 * Drives the main menu panel: scene navigation buttons, a more menu that hides the quest, inbox
 * and chat preview while open, numeric notification badges, and animator-driven locked and
 * selected button states. Owners attach click handlers through the Set...Callback methods and push
 * counts through the Show... methods; a badge is visible only for a positive count. Awake opens
 * the panel with the more menu closed and PvP locked, and exposes it through the static Instance
 * until OnDestroy.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using com.elroria.actionRTS.contexts.main.alliances.view.views;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.contexts.main.model.quests;
using com.elroria.actionRTS.ui.view.views;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class MainMenuPanelView : PanelScreenView
    {
        [SerializeField]
        public Button BaseManagementButton;
        [SerializeField]
        public Button MatchmakingButton;
        [SerializeField]
        public Button SagaMapButton;
        [SerializeField]
        public Button ArmyManagementButton;
        [SerializeField]
        public Button DefenceManagementButton;
        [SerializeField]
        protected Button PaymentShopButton;
        [SerializeField]
        protected Button MoreButton;

        [Header("Quest Log")]
        [SerializeField]
        public GameObject Quests;
        [SerializeField]
        public Button QuestButton;
        [SerializeField]
        protected GameObject QuestInfo;
        [SerializeField]
        protected TextLocalizer QuestInfoText;
        [SerializeField]
        protected GameObject QuestNotification;
        [SerializeField]
        protected NumberLocalizer QuestNotificationText;
        [SerializeField]
        protected GameObject QuestsButtonArrow;

        [Header("Matchmaking")]
        [SerializeField]
        public GameObject MatchmakingButtonArrow;

        [Header("Army Management")]
        [SerializeField]
        protected GameObject ArmyNotification;
        [SerializeField]
        protected NumberLocalizer ArmyNotificationText;

        [SerializeField]
        protected GameObject MoreMenu;
        [SerializeField]
        public Button InboxButton;
        [SerializeField]
        protected GameObject InboxNotification;
        [SerializeField]
        protected NumberLocalizer InboxNotificationText;

        [Header("Chat")]
        [SerializeField]
        protected AllianceChatPreviewView AllianceChatPreviewView;

        [Header("Defense Button Notification")]
        [SerializeField]
        protected GameObject NewDefenseItemsNotification;
        [SerializeField]
        protected NumberLocalizer NewDefenseItemsNotificationText;

        /// <summary>
        /// Names of the bool parameters expected on the navigation buttons' animators; they must
        /// match the animator controllers.
        /// </summary>
        [SerializeField]
        protected string ButtonLockedParameterName = "IsLocked";
        [SerializeField]
        protected string ButtonSelectedParameterName = "IsSelected";
        
        /// <summary>
        /// Mirrors the last value passed to SetPvpUnlocked, and is false after Awake.
        /// </summary>
        public bool IsPvpUnlocked { get; private set; }
        public int RequiredPlayerLevelToUnlockPvp { get; set; }

        /// <summary>
        /// Holds the most recently awakened panel and is reset to null when that panel is
        /// destroyed.
        /// </summary>
        public static MainMenuPanelView Instance { get; private set; }

        protected override void Awake()
        {
            base.Awake();

            MoreButton.onClick.AddListener(OnMore);

            MoreMenu.gameObject.SetActive(false);
            Quests.gameObject.SetActive(true);
            // Starts locked, so the defence and matchmaking buttons show their locked state until
            // an owner calls SetPvpUnlocked(true).
            SetPvpUnlocked(false);

            Instance = this;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Instance = null;
        }

        /// <summary>
        /// Opens or closes the more menu depending on whether its object is currently active.
        /// </summary>
        private void OnMore()
        {
            if (MoreMenu.activeSelf)
                HideMoreMenu();
            else
                ShowMoreMenu();
        }

        /// <summary>
        /// The base management and matchmaking buttons share one slot, so exactly one of them is
        /// active at a time.
        /// </summary>
        public void EnableMatchmakingButton(bool isEnabled)
        {
            BaseManagementButton.gameObject.SetActive(!isEnabled);
            MatchmakingButton.gameObject.SetActive(isEnabled);
        }

        /// <summary>
        /// Each Set...Callback adds a listener and never removes one, so calling a setter twice
        /// makes that button fire both handlers.
        /// </summary>
        public void SetBaseManagementCallback(UnityAction onBaseManagement)
        {
            BaseManagementButton.onClick.AddListener(onBaseManagement);
        }

        public void SetMatchmakingCallback(UnityAction onMatchmaking)
        {
            MatchmakingButton.onClick.AddListener(onMatchmaking);
        }

        public void SetSagaMapCallback(UnityAction onSagaMap)
        {
            SagaMapButton.onClick.AddListener(onSagaMap);
        }
        
        public void SetArmyManagementCallback(UnityAction onArmyManagement)
        {
            ArmyManagementButton.onClick.AddListener(onArmyManagement);
        }

        public void SetDefenceManagementCallback(UnityAction onDefenceManagement)
        {
            DefenceManagementButton.onClick.AddListener(onDefenceManagement);
        }

        public void SetPaymentShopCallback(UnityAction onPaymentShop)
        {
            PaymentShopButton.onClick.AddListener(onPaymentShop);
        }

        public void SetQuestCallback(UnityAction onQuest)
        {
            QuestButton.onClick.AddListener(onQuest);
        }

        public void SetInboxCallback(UnityAction onInbox)
        {
            InboxButton.onClick.AddListener(onInbox);
        }

        /// <summary>
        /// A null quest hides the info box; otherwise the quest's objective description is loaded
        /// into the localized text.
        /// </summary>
        public void ShowRecommendedQuest(IQuestModel quest)
        {
            if (quest != null)
            {
                QuestInfo.SetActive(true);

                QuestInfoText.LoadFromVO(quest.ObjectiveDescription);
            }
            else
            {
                QuestInfo.SetActive(false);
            }
        }

        public void ShowCompletedQuests(int amount)
        {
            // The count is written even when it is zero or negative, but the badge is shown only
            // for amounts above zero. The other count methods follow the same pattern.
            QuestNotification.SetActive(amount > 0);
            QuestNotificationText.Value = amount;
        }

        public void ShowUnitsToRepair(int amount)
        {
            ArmyNotification.SetActive(amount > 0);
            ArmyNotificationText.Value = amount;
        }

        /// <summary>
        /// The more menu and the quest, inbox and chat preview elements are shown alternately. The
        /// chat preview is optional and is skipped when not assigned.
        /// </summary>
        public void ShowMoreMenu()
        {
            MoreMenu.gameObject.SetActive(true);

            // Hide Quests and Inbox Button
            Quests.gameObject.SetActive(false);
            InboxButton.gameObject.SetActive(false);
            if(AllianceChatPreviewView != null) AllianceChatPreviewView.gameObject.SetActive(false);
        }

        public void HideMoreMenu()
        {
            MoreMenu.gameObject.SetActive(false);

            // Show Quests and Inbox Button
            Quests.gameObject.SetActive(true);
            InboxButton.gameObject.SetActive(true);
            if(AllianceChatPreviewView != null) AllianceChatPreviewView.gameObject.SetActive(true);
        }

        public void OnMoreMenuBackgroundClick()
        {
            HideMoreMenu();
        }

        public void RemoveOneUnitToRepair()
        {
            // The current count is read back from the badge's value rather than kept in a field.
            // For example, a badge at 3 becomes 2, and a badge at 0 is left unchanged.
            int currentUnitsToRepair = (int)ArmyNotificationText.Value;
            if(currentUnitsToRepair > 0)
            {
                currentUnitsToRepair--;
                ShowUnitsToRepair(currentUnitsToRepair);
            }
        }

        public void ClearUnitToRepairNotification()
        {
            ShowUnitsToRepair(0);
        }

        public void ShowQuestButtonArrow()
        {
            QuestsButtonArrow.SetActive(true);
        }

        public void HideQuestButtonArrow()
        {
            QuestsButtonArrow.SetActive(false);
        }

        public void ShowUnreadMessages(int amount)
        {
            InboxNotification.SetActive(amount > 0);
            InboxNotificationText.Value = amount;
        }

        public void ShowNewDefenseItems(int amount)
        {
            NewDefenseItemsNotification.SetActive(amount > 0);
            NewDefenseItemsNotificationText.Value = amount;
        }

        /// <summary>
        /// Only base management, saga map and defense have buttons to highlight; any other scene is
        /// ignored. The selected flag is only ever set, never cleared, on any button.
        /// </summary>
        public void HighlightSceneButton(SceneEnum scene)
        {
            switch (scene)
            {
                case SceneEnum.BaseManagement:
                    HighlightButton(BaseManagementButton);
                    break;
                case SceneEnum.SagaMap:
                    HighlightButton(SagaMapButton);
                    break;
                case SceneEnum.Defense:
                    HighlightButton(DefenceManagementButton);
                    break;
            }
        }

        private void HighlightButton(Button button)
        {
            if (button != null)
            {
                // Buttons without an Animator are left unchanged.
                Animator animator = button.GetComponent<Animator>();

                if (animator != null)
                {
                    animator.SetBool(ButtonSelectedParameterName, true);
                }
            }
        }

        public void SetPvpUnlocked(bool isPvpUnlocked)
        {
            IsPvpUnlocked = isPvpUnlocked;

            // IsLocked is the opposite of the unlocked flag, so unlocking sets it to false.
            if (DefenceManagementButton.animator != null)
                DefenceManagementButton.animator.SetBool(ButtonLockedParameterName, !isPvpUnlocked);

            // The matchmaking animator must also be initialized. While it is not, as happens when
            // its object is inactive, its locked flag is not set.
            if (MatchmakingButton.animator != null && MatchmakingButton.animator.isInitialized)
                MatchmakingButton.animator.SetBool(ButtonLockedParameterName, !isPvpUnlocked);
        }
    }
}
