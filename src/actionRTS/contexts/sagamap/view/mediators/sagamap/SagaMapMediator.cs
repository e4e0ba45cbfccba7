/*
 * Drives the saga map screen. On registration it subscribes to map, level-info and progression
 * event signals, binds a single-tap action to the default player input set, initialises the view
 * with that input manager, switches input to the player-default state and starts the map music. A
 * tap on a stage button requests that level's info and plays a tap effect, and the confirm reply
 * opens the stage dialog, titled from the tapped button when one is remembered. Level-up and
 * completed-quest events become Enqueue-priority dialogs, prime and private-offer events are
 * forwarded to their dialog or reward signals, and finishing navigation fires the whole set of
 * checks.
 */
using com.elroria.actionRTS.contexts.sagamap.view.views.sagamap;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.input;
using com.elroria.actionRTS.input.enums;
using com.elroria.actionRTS.contexts.main.view.signals;
using com.elroria.actionRTS.contexts.main.controller.commands;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.commons.ui.view.views.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.contexts.main.model.quests;
using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.navigation.signals;
using com.elroria.actionRTS.privateoffers.signals;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.contexts.sagamap.view.signals;

namespace com.elroria.actionRTS.contexts.sagamap.view.mediators.sagamap
{
    public class SagaMapMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public SagaMapView SagaMapView { get; set; }

        [Inject]
        public GetSagaMapInfoConfirmSignal GetSagaMapInfoConfirmSignal { get; set; }

        [Inject]
        public GetSagaMapLevelInfoSignal GetSagaMapLevelInfoSignal { get; set; }

        [Inject]
        public GetSagaMapLevelInfoConfirmSignal GetSagaMapLevelInfoConfirmSignal { get; set; }

        [Inject]
        public IInputManager InputManager { get; set; }

        [Inject]
        public PlayerLevelUpEventSignal PlayerLevelUpEventSignal { get; set; }

        [Inject]
        public UnitLevelUpEventSignal UnitLevelUpEventSignal { get; set; }

        [Inject]
        public QuestsCompletedEventSignal QuestsCompletedEventSignal { get; set; }

        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        [Inject]
        public NavigationFinishedSignal NavigationFinishedSignal { get; set; }

        [Inject]
        public CheckPlayerLevelUpSignal CheckPlayerLevelUpSignal { get; set; }

        [Inject]
        public CheckUnitXpItemAvailableSignal CheckUnitXpItemAvailableSignal { get; set; }

        [Inject]
        public CheckUnitLevelUpSignal CheckUnitLevelUpSignal { get; set; }

        [Inject]
        public CheckPrimeTimeSignal CheckPrimeTimeSignal { get; set; }

        [Inject]
        public CheckPrimeDaysSignal CheckPrimeDaysSignal { get; set; }

        [Inject]
        public CheckPrivateOfferChestSignal CheckPrivateOfferChestSignal { get; set; }

        [Inject]
        public CheckPrimeDayRewardsSignal CheckPrimeDayRewardsSignal { get; set; }

        [Inject]
        public PrimeTimeEventSignal PrimeTimeEventSignal { get; set; }

        [Inject]
        public PrimeDaysEventSignal PrimeDaysEventSignal { get; set; }

        [Inject]
        public PrimeDayRewardsEventSignal PrimeDayRewardsEventSignal { get; set; }

        [Inject]
        public PrivateOfferChestEventSignal PrivateOfferChestEventSignal { get; set; }

        [Inject]
        public OpenPrimeTimeDialogSignal OpenPrimeTimeDialogSignal { get; set; }

        [Inject]
        public OpenPrimeDaysDialogSignal OpenPrimeDaysDialogSignal { get; set; }

        [Inject]
        public GivePrimeDayRewardSignal GivePrimeDayRewardSignal { get; set; }

        [Inject]
        public OpenPrivateOfferChestDialogSignal OpenPrivateOfferChestDialogSignal { get; set; }

        [Inject]
        public OpenStageDialogSignal OpenStageDialogSignal { get; set; }
        
        /// <summary>
        /// Stage button from the most recent tap that picked an object. It is set to null when the
        /// picked object has no stage button among its parents, and left unchanged by taps that
        /// pick nothing. It is read when the level-info reply arrives, to choose the dialog title.
        /// </summary>
        private SagaMapStageButtonView lastClickedStageButtonView;

        public override void OnRegister()
        {
            // Signal listeners are attached first, and each of the ten added here is removed again
            // in OnRemove.
            base.OnRegister();
            NavigationFinishedSignal.AddListener(OnNavigationFinished);
            GetSagaMapInfoConfirmSignal.AddListener(OnGetSagaMapInfoConfirm);
            GetSagaMapLevelInfoConfirmSignal.AddListener(OnGetSagaMapLevelInfoConfirm);
            PlayerLevelUpEventSignal.AddListener(OnPlayerLevelUp);
            UnitLevelUpEventSignal.AddListener(OnUnitLevelUp);
            QuestsCompletedEventSignal.AddListener(OnQuestsCompletedEvent);
            PrimeTimeEventSignal.AddListener(OnPrimeTime);
            PrimeDaysEventSignal.AddListener(OnPrimeDays);
            PrimeDayRewardsEventSignal.AddListener(OnPrimeDayRewards);
            PrivateOfferChestEventSignal.AddListener(OnPrivateOfferChest);

            // The tap action is registered on the same action set the view is initialised with,
            // and the manager is switched to PlayerDefault only after both are in place.
            InputManager.AddAction(ActionSet.PlayerControlDefault, Touches.SimpleTap, OnSimpleTap);
            SagaMapView.Init(InputManager, ActionSet.PlayerControlDefault);
            InputManager.State = InputManagerState.PlayerDefault;
            AudioManager.Instance.PlaySingleInstance(AudioClipEnum.Music_Basemanagement_Basemanagement, true);
        }

        public override void OnRemove()
        {
            // The input manager is cleared first, then the ten listeners from OnRegister are
            // detached in the order they were added.
            base.OnRemove();
            InputManager.Clear();
            NavigationFinishedSignal.RemoveListener(OnNavigationFinished);
            GetSagaMapInfoConfirmSignal.RemoveListener(OnGetSagaMapInfoConfirm);
            GetSagaMapLevelInfoConfirmSignal.RemoveListener(OnGetSagaMapLevelInfoConfirm);
            PlayerLevelUpEventSignal.RemoveListener(OnPlayerLevelUp);
            UnitLevelUpEventSignal.RemoveListener(OnUnitLevelUp);
            QuestsCompletedEventSignal.RemoveListener(OnQuestsCompletedEvent);
            PrimeTimeEventSignal.RemoveListener(OnPrimeTime);
            PrimeDaysEventSignal.RemoveListener(OnPrimeDays);
            PrimeDayRewardsEventSignal.RemoveListener(OnPrimeDayRewards);
            PrivateOfferChestEventSignal.RemoveListener(OnPrivateOfferChest);
        }

        private void OnNavigationFinished()
        {
            // Runs every check once navigation has ended, in a fixed order: player level, unit
            // level, prime time, prime days, private offer chest, prime day rewards, then unit XP
            // items.
            CheckPlayerLevelUpSignal.Dispatch();
            CheckUnitLevelUpSignal.Dispatch();
            CheckPrimeTimeSignal.Dispatch();
            CheckPrimeDaysSignal.Dispatch();
            CheckPrivateOfferChestSignal.Dispatch();
            CheckPrimeDayRewardsSignal.Dispatch();
            CheckUnitXpItemAvailableSignal.Dispatch();
        }

        private void OnUnitLevelUp(List<UnitLevelUpEventVO> levelUpEvents)
        {
            // Opens one Enqueue-priority dialog per event, in list order, so an empty list opens
            // none.
            for (int i = 0; i < levelUpEvents.Count; i++)
            {
                UnitLevelUpDialogPropertiesVO properties = new UnitLevelUpDialogPropertiesVO()
                {
                    UnitToLevelUp = levelUpEvents[i].UnitToLevelUp,
                    LevelToShow = levelUpEvents[i].LevelToShow,
                    LastSeenLevelUp = levelUpEvents[i].LastSeenLevelUp,
                    Stats = levelUpEvents[i].Stats
                };
                // The instance name joins the unit's BalancingLevelID and the shown level, so unit
                // 12 reaching level 3 gets UnitLevelUp_12_3, and level-ups of different units or
                // levels get distinct identifiers.
                ScreenIdentifier identifier = new ScreenIdentifier("UnitLevelUp", "UnitLevelUp_" + properties.UnitToLevelUp.BalancingLevelID + "_" + properties.LevelToShow);
                OpenDialogVO openDialogVO = new OpenDialogVO(identifier, properties);
                OpenDialogSignal.Dispatch(openDialogVO, DialogPriority.Enqueue);
            }
            // These three checks run after every unit level-up batch, even an empty one, but are
            // not repeated after player level-ups.
            CheckPrimeTimeSignal.Dispatch();
            CheckPrimeDaysSignal.Dispatch();
            CheckPrivateOfferChestSignal.Dispatch();
        }

        private void OnPlayerLevelUp(List<PlayerLevelUpEventVO> levelUpEvents)
        {
            // Same pattern as unit level-ups but without the follow-up checks; player level 7
            // yields the instance name LevelUp_7.
            for (int i = 0; i < levelUpEvents.Count; i++)
            {
                PlayerLevelUpDialogPropertiesVO properties = new PlayerLevelUpDialogPropertiesVO();
                properties.Level = levelUpEvents[i].PlayerLevel;
                properties.Rewards = levelUpEvents[i].Rewards;
                properties.Unlocks = levelUpEvents[i].Unlocks;
                ScreenIdentifier identifier = new ScreenIdentifier("LevelUpDialog", "LevelUp_" + properties.Level);
                OpenDialogVO openDialogVO = new OpenDialogVO(identifier, properties);
                OpenDialogSignal.Dispatch(openDialogVO, DialogPriority.Enqueue);
            }
        }

        private void OnQuestsCompletedEvent(List<IQuestModel> quests)
        {
            // One Enqueue-priority dialog per completed quest, named by quest Id, so quest 42
            // becomes Quest_42.
            for (int i = 0; i < quests.Count; i++)
            {
                IQuestModel quest = quests[i];
                QuestCompletedDialogPropertiesVO properties = new QuestCompletedDialogPropertiesVO()
                {
                    Quest = quest
                };
                ScreenIdentifier identifier = new ScreenIdentifier("QuestCompletedDialog", "Quest_" + quest.Id);
                OpenDialogVO openDialogVO = new OpenDialogVO(identifier, properties);
                OpenDialogSignal.Dispatch(openDialogVO, DialogPriority.Enqueue);
            }
        }

        /// <summary>
        /// The four prime and offer handlers below only forward, with no arguments, to the signal
        /// that shows the dialog or grants the reward.
        /// </summary>
        private void OnPrimeDayRewards()
        {
            GivePrimeDayRewardSignal.Dispatch();
        }

        private void OnPrivateOfferChest()
        {
            OpenPrivateOfferChestDialogSignal.Dispatch();
        }

        private void OnPrimeDays()
        {
            OpenPrimeDaysDialogSignal.Dispatch();
        }

        private void OnPrimeTime()
        {
            OpenPrimeTimeDialogSignal.Dispatch();
        }

        private void OnGetSagaMapInfoConfirm(SagaMapInfoVO sagaMapInfoVO)
        {
            // The whole map is built by the view from the confirm reply; this mediator listens for
            // that reply but never sends the request itself.
            SagaMapView.GenerateSagaMap(sagaMapInfoVO);
        }

        private void OnGetSagaMapLevelInfoConfirm(SagaMapLevelInfoVO levelInfo)
        {
            // The title comes from the last tapped stage button when one is remembered, otherwise
            // from the level info's own Name, so a reply that arrives with no remembered button
            // uses Name.
            OpenStageDialogSignal.Dispatch(levelInfo, lastClickedStageButtonView != null ? lastClickedStageButtonView.LevelName : levelInfo.Name);
        }

        private void OnSimpleTap(Gesture gesture)
        {
            // Taps that pick nothing are ignored and keep the previous button.
            // GetComponentInParent also searches the picked object's ancestors, so a tap on a
            // child part of a stage button still counts.
            if (gesture.pickedObject != null)
            {
                lastClickedStageButtonView = gesture.pickedObject.GetComponentInParent<SagaMapStageButtonView>();

                if (lastClickedStageButtonView != null)
                {
                    GetSagaMapLevelInfoSignal.Dispatch(lastClickedStageButtonView.SagaMapLevelId);
                    // The effect is placed at the button's parent transform position, not at the
                    // button's own.
                    SagaMapView.ShowSagaMapLevelTapEffect(lastClickedStageButtonView.transform.parent.position);
                }
            }
        }
    }
}
