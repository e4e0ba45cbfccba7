/*
 * Drives the main menu panel. Each view button is hooked to a handler that plays a tap sound,
 * announces the press, and then loads a scene, opens a dialog or shows a level-requirement alert.
 * It listens for quest, mailbox, repair, defense and level-up events, and many of these handlers
 * only dispatch UpdateMainMenuPanelSignal. The view's IsPvpUnlocked and
 * RequiredPlayerLevelToUnlockPvp, written by property updates and level-up events, are the state
 * that the matchmaking and defense buttons read. Every listener added in OnPanelRegister is
 * removed in OnPanelRemove.
 */
using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.view.signals;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.utils.tracking.constants;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.network.enums;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using com.elroria.actionRTS.contexts.main.model.quests;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.ui;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class MainMenuPanelMediator : PanelMediator<MainMenuPanelView, MainMenuPanelPropertiesVO>
    {
        #region injections
        [Inject]
        public LoadSceneSignal LoadSceneSignal { get; set; }
        [Inject]
        public OpenArmyManagementDialogSignal OpenArmyManagementDialogSignal { get; set; }

        [Inject]
        public OpenShopDialogSignal OpenShopDialogSignal { get; set; }

        [Inject]
        public OpenQuestDialogSignal OpenQuestDialogSignal { get; set; }

        [Inject]
        public CheckCompletedQuestLogQuestsSignal CheckCompletedQuestLogQuestsSignal { get; set; }

        [Inject]
        public QuestsUpdatedEventSignal QuestsUpdatedEventSignal { get; set; }

        [Inject]
        public UpdateQuestDialogSignal UpdateQuestDialogSignal { get; set; }

        [Inject]
        public MainMenuButtonPressedSignal MainMenuButtonPressedSignal { get; set; }

        [Inject]
        public OpenInboxDialogSignal OpenInboxDialogSignal { get; set; }

        [Inject]
        public OpenMatchmakingDialogSignal OpenMatchmakingDialogSignal { get; set; }

        [Inject]
        public StartRepairUnitConfirmSignal StartRepairUnitConfirmSignal { get; set; }

        [Inject]
        public RepairAllUnitsConfirmSignal RepairAllUnitsConfirmSignal { get; set; }

        [Inject]
        public DeleteMessagesConfirmSignal DeleteMessagesConfirmSignal { get; set; }

        [Inject]
        public GetBattleLogMessageInfoConfirmSignal GetBattleLogMessageInfoConfirmSignal { get; set; }

        [Inject]
        public MailboxUpdatedEventSignal MailboxUpdatedEventSignal { get; set; }

        [Inject]
        public UpdateMainMenuPanelSignal UpdateMainMenuPanelSignal { get; set; }

        [Inject]
        public QuestsCompletedEventSignal QuestsCompletedEventSignal { get; set; }

        [Inject]
        public PlayerLevelUpEventSignal PlayerLevelUpEventSignal { get; set; }

        [Inject]
        public ISceneModel SceneModel { get; set; }

        [Inject]
        public GetPlayerDefenseInfoConfirmSignal GetPlayerDefenseInfoConfirmSignal { get; set; }

        [Inject]
        public DefenseStorageChangedSignal DefenseStorageChangedSignal { get; set; }

        [Inject]
        public ShowTextAlertSignal ShowTextAlertSignal { get; set; }
        #endregion

        /// <summary>
        /// Set only by the quest button and consumed by the next QuestsCompletedEvent, which
        /// decides whether the quest dialog opens. Completed events arriving while it is false are
        /// ignored.
        /// </summary>
        private bool wantsToOpenQuestDialog;

        #region PanelMediator

        protected override void OnPanelRegister()
        {
            View.SetBaseManagementCallback(OnBaseManagement);
            View.SetMatchmakingCallback(OnMatchmaking);
            View.SetSagaMapCallback(OnSagaMap);
            View.SetArmyManagementCallback(OnArmyManagement);
            View.SetDefenceManagementCallback(OnDefenceManagement);
            View.SetPaymentShopCallback(OnPaymentShop);
            View.SetQuestCallback(OnQuest);
            View.SetInboxCallback(OnInbox);
            // The matchmaking button is enabled only when the scene being loaded is base
            // management; in any other scene it stays disabled.
            View.EnableMatchmakingButton(SceneModel.SceneToLoad == SceneEnum.BaseManagement);

            QuestsUpdatedEventSignal.AddListener(OnQuestsUpdatedEvent);
            StartRepairUnitConfirmSignal.AddListener(OnStartRepairUnitConfirm);
            RepairAllUnitsConfirmSignal.AddListener(OnRepairAllConfirm);
            DeleteMessagesConfirmSignal.AddListener(OnDeleteMessagesConfirm);
            GetBattleLogMessageInfoConfirmSignal.AddListener(OnGetBattleLogMessageInfoConfirmSignal);
            MailboxUpdatedEventSignal.AddListener(OnMailboxUpdatedEvent);
            QuestsCompletedEventSignal.AddListener(OnQuestsCompletedEvent);
            PlayerLevelUpEventSignal.AddListener(OnPlayerLevelUpEvent);
            GetPlayerDefenseInfoConfirmSignal.AddListener(OnFullSyncPlayerDefenseConfirm);
            DefenseStorageChangedSignal.AddListener(OnDefenseStorageChanged);
        }

        public void Start()
        {
            // Marks the menu button that matches SceneModel.SceneToLoad.
            View.HighlightSceneButton(SceneModel.SceneToLoad);
        }

        private void OnPlayerLevelUpEvent(List<PlayerLevelUpEventVO> events)
        {
            // Looks for the first event that allows defense management. With three events where
            // only the second allows it, PvP is unlocked at the second and the third is not
            // checked. An empty list, or one where no event allows it, leaves the lock unchanged,
            // since this handler never locks PvP again.
            for (int i = 0; i < events.Count; i++)
            {
                if (events[i].DefenseManagementAllowed)
                {
                    View.SetPvpUnlocked(true);
                    break;
                }
            }
        }

        protected override void OnPanelRemove()
        {
            QuestsUpdatedEventSignal.RemoveListener(OnQuestsUpdatedEvent);
            StartRepairUnitConfirmSignal.RemoveListener(OnStartRepairUnitConfirm);
            RepairAllUnitsConfirmSignal.RemoveListener(OnRepairAllConfirm);
            DeleteMessagesConfirmSignal.RemoveListener(OnDeleteMessagesConfirm);
            GetBattleLogMessageInfoConfirmSignal.RemoveListener(OnGetBattleLogMessageInfoConfirmSignal);
            MailboxUpdatedEventSignal.RemoveListener(OnMailboxUpdatedEvent);
            QuestsCompletedEventSignal.RemoveListener(OnQuestsCompletedEvent);
            PlayerLevelUpEventSignal.RemoveListener(OnPlayerLevelUpEvent);
            GetPlayerDefenseInfoConfirmSignal.RemoveListener(OnFullSyncPlayerDefenseConfirm);
            DefenseStorageChangedSignal.RemoveListener(OnDefenseStorageChanged);
        }

        protected override void OnPropertiesUpdate(MainMenuPanelPropertiesVO newScreenProperties)
        {
            // A null properties object leaves the whole panel unchanged.
            if (newScreenProperties != null)
            {
                // The recommended quest is shown only in the base management scene; elsewhere,
                // passing null clears it.
                if (SceneManager.GetActiveScene().name == SceneEnum.BaseManagement + "Scene")
                {
                    View.ShowRecommendedQuest(newScreenProperties.RecommendedQuest);
                }
                else
                {
                    View.ShowRecommendedQuest(null);
                }
                // Completed log quests reach the view only as a count.
                View.ShowCompletedQuests(newScreenProperties.CompletedLogQuests.Count);
                View.ShowUnitsToRepair(newScreenProperties.UnitsToRepair);
                View.ShowUnreadMessages(newScreenProperties.UnreadMessages);
                View.ShowNewDefenseItems(newScreenProperties.NewDefenseItems);
                View.SetPvpUnlocked(newScreenProperties.IsPvpUnlocked);
                // Stored on the view so that the matchmaking and defense handlers can put the
                // level into their alert text.
                View.RequiredPlayerLevelToUnlockPvp = newScreenProperties.RequiredPlayerLevelToUnlockPvp;
            }
        }
        #endregion

        private void OnQuestsUpdatedEvent(QuestsUpdatedEventVO vo)
        {
            if (vo != null)
            {
                // In base management, a quest update also dispatches the completed-quest check.
                // That dispatch does not set wantsToOpenQuestDialog, so a QuestsCompletedEvent
                // following it opens no quest dialog unless the quest button was pressed.
                if (SceneManager.GetActiveScene().name == SceneEnum.BaseManagement + "Scene")
                {
                    CheckCompletedQuestLogQuestsSignal.Dispatch();
                    View.ShowRecommendedQuest(vo.RecommendedQuest);
                }
                else
                {
                    View.ShowRecommendedQuest(null);
                }
                View.ShowCompletedQuests(vo.CompletedQuestLogQuests.Count);
                UpdateQuestDialogSignal.Dispatch();
            }
        }

        private void OnQuestsCompletedEvent(List<IQuestModel> list)
        {
            if (wantsToOpenQuestDialog)
            {
                // The dialog opens only when the list is null or empty; if there are completed
                // quests it stays closed. The flag is cleared either way, so one button press
                // opens at most one dialog.
                if (list == null || list.Count == 0)
                {
                    OpenQuestDialogSignal.Dispatch();
                }
                wantsToOpenQuestDialog = false;
            }
        }

        private void OnStartRepairUnitConfirm(ServerCommandStatus status, StartRepairUnitConfirmVO vo)
        {
            // Only successful repairs dispatch the update signal; failed statuses are ignored.
            // Repair confirmations use ServerCommandStatus, while the message confirmations below
            // use CommandStatusEnum.
            if (status == ServerCommandStatus.SUCCESS)
            {
                UpdateMainMenuPanelSignal.Dispatch();
            }
        }

        private void OnRepairAllConfirm(ServerCommandStatus status, RepairAllUnitsConfirmVO vo)
        {
            if (status == ServerCommandStatus.SUCCESS)
            {
                UpdateMainMenuPanelSignal.Dispatch();
            }
        }

        private void OnDeleteMessagesConfirm(DeleteMessagesConfirmVO vo, CommandStatusEnum responseStatus)
        {
            if (responseStatus == CommandStatusEnum.Success)
            {
                UpdateMainMenuPanelSignal.Dispatch();
            }
        }

        private void OnGetBattleLogMessageInfoConfirmSignal(GetBattleLogMessageInfoConfirmVO vo, CommandStatusEnum responseStatus)
        {
            if (responseStatus == CommandStatusEnum.Success)
            {
                UpdateMainMenuPanelSignal.Dispatch();
            }
        }

        private void OnMailboxUpdatedEvent(MailboxUpdatedEventVO vo)
        {
            // A mailbox event without a message dispatches nothing.
            if (vo.Message != null)
            {
                UpdateMainMenuPanelSignal.Dispatch();
            }
        }

        private void OnButtonInMainMenuPressed()
        {
            // Shared opening step for the menu buttons: the tap sound, then
            // MainMenuButtonPressedSignal, before the button's own action.
            AudioManager.Instance.Play(AudioClipEnum.SFX_GUI_GeneralTap);
            MainMenuButtonPressedSignal.Dispatch();
        }

        private void OnBaseManagement()
        {
            OnButtonInMainMenuPressed();
            // Skips the load when base management is already the active scene, so pressing the
            // current scene's button only plays the tap.
            if (SceneManager.GetActiveScene().name != SceneEnum.BaseManagement + "Scene")
            {
                LoadSceneSignal.Dispatch(SceneEnum.BaseManagement, new Dictionary<string, object>(), false);
            }
        }

        private void OnMatchmaking()
        {
            OnButtonInMainMenuPressed();
            // The gate reads the view's PvP state, which is set by OnPropertiesUpdate or by a
            // level-up event, not by the scene model.
            if (View.IsPvpUnlocked)
            {
                OpenMatchmakingDialogSignal.Dispatch();
            }
            else
            {
                // The hashtable maps the {PLAYERLEVEL} placeholder to the required level as a
                // string; for example, level 5 becomes "5".
                ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.NotEnoughInformationTakenButton, "generic_information_levelRequirement", new Hashtable() { { "{PLAYERLEVEL}", View.RequiredPlayerLevelToUnlockPvp.ToString() } }));
            }
        }

        private void OnSagaMap()
        {
            OnButtonInMainMenuPressed();
            // Same guard as for base management: no reload when the saga map is already the active
            // scene.
            if (SceneManager.GetActiveScene().name != SceneEnum.SagaMap + "Scene")
            {
                LoadSceneSignal.Dispatch(SceneEnum.SagaMap, new Dictionary<string, object>(), false);
            }
        }

        private void OnArmyManagement()
        {
            OnButtonInMainMenuPressed();
            OpenArmyManagementDialogSignal.Dispatch();
        }

        private void OnDefenceManagement()
        {
            OnButtonInMainMenuPressed();

            // Uses the same PvP gate and alert as matchmaking, and loads the defense scene only
            // when it is not already active.
            if (View.IsPvpUnlocked)
            {
                var activeScene = SceneManager.GetActiveScene();
                if (activeScene.name != SceneEnum.Defense + "Scene")
                {
                    LoadSceneSignal.Dispatch(SceneEnum.Defense, new Dictionary<string, object>(), false);
                }
            }
            else
            {
                ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.NotEnoughInformationTakenButton, "generic_information_levelRequirement", new Hashtable() { { "{PLAYERLEVEL}", View.RequiredPlayerLevelToUnlockPvp.ToString() } }));
            }
        }

        private void OnPaymentShop()
        {
            OnButtonInMainMenuPressed();
            // Opens the item shop, with the main menu panel as the click source.
            OpenShopDialogSignal.Dispatch(ClickSourceIdConstants.MainMenuPanel, ShopTypeEnum.ItemShop);
        }

        private void OnQuest()
        {
            // The flag is set before the check is dispatched, so a QuestsCompletedEvent raised
            // during that dispatch already sees it set.
            wantsToOpenQuestDialog = true;
            OnButtonInMainMenuPressed();
            CheckCompletedQuestLogQuestsSignal.Dispatch();
            // The arrow on the quest button is hidden once the player has tapped it.
            View.HideQuestButtonArrow();
        }

        private void OnInbox()
        {
            // Unlike the other buttons, the inbox button plays no tap sound and dispatches no
            // MainMenuButtonPressedSignal.
            OpenInboxDialogSignal.Dispatch();
        }

        private void OnFullSyncPlayerDefenseConfirm()
        {
            // A full defense sync and a defense storage change both just dispatch
            // UpdateMainMenuPanelSignal, whatever their content.
            UpdateMainMenuPanelSignal.Dispatch();
        }

        private void OnDefenseStorageChanged()
        {
            UpdateMainMenuPanelSignal.Dispatch();
        }
    }
}
