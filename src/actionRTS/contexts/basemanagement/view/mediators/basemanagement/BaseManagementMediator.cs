/*
 * Connects the base-management view to the game's signals: it routes taps to building slots and
 * buildings, opens a building's context menu, and redraws slots when server confirmations arrive.
 * A tap on a building moves the camera to it and only then opens the menu. Resource producers
 * first dispatch CheckResourceSignal and wait for CheckResourceConfirmSignal before taking that
 * path. Menu button presses are turned into further signals such as collect, skip, upgrade, info,
 * demolish or alliance. Level-up, quest and event notifications become enqueued dialogs. The
 * shared state is the tapped building view, the highlighted slot view and a flag that decides
 * whether a button press forgets the tapped building.
 */
using System.Collections;
using System.Collections.Generic;

using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons.model;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.view.signals;
using com.elroria.actionRTS.commons.ui.view.views.vos;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.controller.signals;
using com.elroria.actionRTS.contexts.basemanagement.view.signals;
using com.elroria.actionRTS.contexts.basemanagement.view.signals.ui;
using com.elroria.actionRTS.contexts.basemanagement.view.signals.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.views.basemanagement;
using com.elroria.actionRTS.contexts.main.alliances.controller.services;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.ui;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.commands.network.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.contexts.main.model.quests;
using com.elroria.actionRTS.contexts.main.pointevents.controller.signals;
using com.elroria.actionRTS.contexts.main.view.signals.server;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.input;
using com.elroria.actionRTS.input.enums;
using com.elroria.actionRTS.navigation.signals;
using com.elroria.actionRTS.privateoffers.signals;
using com.elroria.actionRTS.teachings.enums;
using com.elroria.actionRTS.teachings.signals;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.network.enums;

using strange.extensions.mediation.impl;

using UnityEngine;

namespace com.elroria.actionRTS.contexts.basemanagement.view.mediators.basemanagement
{
    /// <summary>
    /// A StrangeIoC mediator: the framework fills the injected properties before OnRegister runs,
    /// so handlers may rely on them, while a constructor may not.
    /// </summary>
    public class BaseManagementMediator : Mediator
    {
        /// <summary>
        /// Slot and building views are looked up through this view by slot id or server key, and
        /// its SelectedBuilding tracks the building being worked on.
        /// </summary>
        [Inject]
        public BaseManagementView View { get; set; }

        [Inject]
        public IInputManager InputManager { get; set; }

        [Inject]
        public GetPlayerBaseInfoConfirmSignal GetPlayerBaseInfoConfirmSignal { get; set; }

        [Inject]
        public UnlockSlotConfirmSignal UnlockSlotConfirmSignal { get; set; }

        [Inject]
        public StartBuildingConstructionConfirmSignal StartBuildingConstructionConfirmSignal { get; set; }

        [Inject]
        public StartBuildingUpgradeConfirmSignal StartBuildingUpgradeConfirmSignal { get; set; }

        /// <summary>
        /// Dispatched from the Skip and FreeSkip menu buttons; the outcome is handled in
        /// OnFinishBuildingConstructionConfirm.
        /// </summary>
        [Inject]
        public FinishBuildingConstructionSignal FinishBuildingConstructionSignal { get; set; }

        [Inject]
        public FinishBuildingConstructionConfirmSignal FinishBuildingConstructionConfirmSignal { get; set; }

        /// <summary>
        /// Dispatched with the slot id of the menu item; the result is handled in
        /// OnCollectResourcesConfirm.
        /// </summary>
        [Inject]
        public CollectResourcesSignal CollectResourcesSignal { get; set; }

        [Inject]
        public CollectResourcesConfirmSignal CollectResourcesConfirmSignal { get; set; }

        [Inject]
        public OpenUnlockSlotDialogSignal OpenUnlockSlotDialogSignal { get; set; }

        [Inject]
        public OpenAllianceDialogSignal OpenAllianceDialogSignal { get; set; }

        [Inject]
        public OpenBuildingSelectionDialogSignal OpenBuildingSelectionDialogSignal { get; set; }

        [Inject]
        public OpenBaseBuildingContextMenuSignal OpenBaseBuildingContextMenuSignal { get; set; }

        /// <summary>
        /// Unlike the other listeners, this one is not attached in OnRegister; it is attached each
        /// time a context menu opens and detached by OnContextMenuButtonPressed.
        /// </summary>
        [Inject]
        public ContextMenuButtonPressedSignal ContextMenuButtonPressedSignal { get; set; }

        [Inject]
        public OpenConstructionConfirmationDialogSignal OpenConstructionConfirmationDialogSignal { get; set; }

        [Inject]
        public OpenBuildingInfoDialogSignal OpenBuildingInfoDialogSignal { get; set; }

        [Inject]
        public UpdateBaseBuildingContextMenuSignal UpdateBaseBuildingContextMenuSignal { get; set; }

        [Inject]
        public PlayerLevelUpEventSignal PlayerLevelUpEventSignal { get; set; }

        [Inject]
        public IAllianceService AllianceService { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public UnitLevelUpEventSignal UnitLevelUpEventSignal { get; set; }

        [Inject]
        public PrimeTimeEventSignal PrimeTimeEventSignal { get; set; }

        [Inject]
        public PrimeDaysEventSignal PrimeDaysEventSignal { get; set; }

        [Inject]
        public PrimeDayRewardsEventSignal PrimeDayRewardsEventSignal { get; set; }

        [Inject]
        public QuestsCompletedEventSignal QuestsCompletedEventSignal { get; set; }

        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        /// <summary>
        /// Paired with CheckResourceConfirmSignal below: a tap on a resource producer dispatches
        /// this one and attaches a temporary listener to the confirm signal.
        /// </summary>
        [Inject]
        public CheckResourceSignal CheckResourceSignal { get; set; }

        [Inject]
        public CheckResourceConfirmSignal CheckResourceConfirmSignal { get; set; }

        /// <summary>
        /// Its listener dispatches the whole batch of Check signals declared further down.
        /// </summary>
        [Inject]
        public NavigationFinishedSignal NavigationFinishedSignal { get; set; }

        [Inject]
        public CheckPlayerLevelUpSignal CheckPlayerLevelUpSignal { get; set; }

        [Inject]
        public CheckReceivedPointEventRewardsSignal CheckReceivedPointEventRewardsSignal { get; set; }

        [Inject]
        public CheckUnitLevelUpSignal CheckUnitLevelUpSignal { get; set; }

        [Inject]
        public CheckUnitXpItemAvailableSignal CheckUnitXpItemAvailableSignal { get; set; }

        [Inject]
        public CheckPrimeTimeSignal CheckPrimeTimeSignal { get; set; }

        [Inject]
        public CheckPrimeDaysSignal CheckPrimeDaysSignal { get; set; }

        [Inject]
        public CheckPrivateOfferChestSignal CheckPrivateOfferChestSignal { get; set; }

        [Inject]
        public CheckPrimeDayRewardsSignal CheckPrimeDayRewardsSignal { get; set; }

        [Inject]
        public CheckCompletedQuestLogQuestsSignal CheckCompletedQuestLogQuestsSignal { get; set; }

        [Inject]
        public OpenContextMenuNavigationEventSignal OpenContextMenuNavigationEventSignal { get; set; }

        [Inject]
        public SetSlotForHighlighNavigationEventSignal SetSlotForHighlighNavigationEventSignal { get; set; }

        [Inject]
        public MainMenuButtonPressedSignal MainMenuButtonPressedSignal { get; set; }

        [Inject]
        public TeachingGameEventSignal TeachingGameEventSignal { get; set; }

        [Inject]
        public PrivateOfferChestEventSignal PrivateOfferChestEventSignal { get; set; }

        [Inject]
        public OpenShopDialogSignal OpenShopDialogSignal { get; set; }

        [Inject]
        public OpenPrimeTimeDialogSignal OpenPrimeTimeDialogSignal { get; set; }

        [Inject]
        public OpenPrimeDaysDialogSignal OpenPrimeDaysDialogSignal { get; set; }

        [Inject]
        public GivePrimeDayRewardSignal GivePrimeDayRewardSignal { get; set; }

        [Inject]
        public ShowTextAlertSignal ShowTextAlertSignal { get; set; }

        [Inject]
        public OpenPrivateOfferChestDialogSignal OpenPrivateOfferChestDialogSignal { get; set; }

        [Inject]
        public OpenDemolishConfirmationDialogSignal OpenDemolishConfirmationDialogSignal { get; set; }

        [Inject]
        public DemolishBuildingConfirmSignal DemolishBuildingConfirmSignal { get; set; }

        /// <summary>
        /// The building the next context menu is for. It is set by a tap, by a finished
        /// construction start or by a navigation event, and cleared after a menu button press only
        /// when canClearCurrentlyTappedBuildingView is true.
        /// </summary>
        private BuildingView currentlyTappedBuildingView;
        /// <summary>
        /// Slot chosen by a navigation highlight event; it is switched off by the next tap or by a
        /// main-menu button press.
        /// </summary>
        private BuildingSlotView highlightedSlotView;
        /// <summary>
        /// Starts as true, so the first menu button press forgets the tapped building;
        /// OnBuildingTap recomputes it on every building tap.
        /// </summary>
        private bool canClearCurrentlyTappedBuildingView = true;

        public override void OnRegister()
        {
            base.OnRegister();

            // The view's input is set up on the PlayerControlDefault set first, and the mediator's
            // tap action is added to that same set, so both are active in the PlayerDefault state
            // chosen next.
            this.View.InitInput(this.InputManager, ActionSet.PlayerControlDefault);
            this.InputManager.AddAction(ActionSet.PlayerControlDefault, Touches.SimpleTap, OnSimpleTap);
            this.InputManager.State = InputManagerState.PlayerDefault;

            // Every listener added here is removed again in OnRemove, so a removed mediator
            // receives none of these signals.
            NavigationFinishedSignal.AddListener(OnNavigationFinished);
            GetPlayerBaseInfoConfirmSignal.AddListener(OnGetPlayerBaseInfoConfirm);
            UnlockSlotConfirmSignal.AddListener(OnUnlockSlotConfirm);
            StartBuildingConstructionConfirmSignal.AddListener(OnStartBuildingConstructionConfirm);
            StartBuildingUpgradeConfirmSignal.AddListener(OnStartBuildingUpgradeConfirm);
            FinishBuildingConstructionConfirmSignal.AddListener(OnFinishBuildingConstructionConfirm);
            CollectResourcesConfirmSignal.AddListener(OnCollectResourcesConfirm);
            PlayerLevelUpEventSignal.AddListener(OnPlayerLevelUp);
            PrivateOfferChestEventSignal.AddListener(OnPrivateOfferChest);
            DemolishBuildingConfirmSignal.AddListener(OnDemolishBuildingConfirm);
            UnitLevelUpEventSignal.AddListener(OnUnitLevelUp);
            PrimeTimeEventSignal.AddListener(OnPrimeTime);
            PrimeDaysEventSignal.AddListener(OnPrimeDays);
            PrimeDayRewardsEventSignal.AddListener(OnPrimeDayRewards);
            QuestsCompletedEventSignal.AddListener(OnQuestsCompletedEvent);
            OpenContextMenuNavigationEventSignal.AddListener(OnOpenContextMenuNavigationEvent);
            SetSlotForHighlighNavigationEventSignal.AddListener(OnSetSlotForHighlighNavigationEventSignal);
            MainMenuButtonPressedSignal.AddListener(OnMainMenuButtonPressed);
            // Base music is started through the audio singleton as soon as the mediator registers;
            // OnRemove does not touch it.
            AudioManager.Instance.PlaySingleInstance(AudioClipEnum.Music_Basemanagement_Basemanagement, true);
        }

        public override void OnRemove()
        {
            base.OnRemove();

            // This is the only call in OnRemove that touches the input set up in OnRegister; the
            // tap action is not removed on its own.
            this.InputManager.Clear();
            NavigationFinishedSignal.RemoveListener(OnNavigationFinished);
            GetPlayerBaseInfoConfirmSignal.RemoveListener(OnGetPlayerBaseInfoConfirm);
            UnlockSlotConfirmSignal.RemoveListener(OnUnlockSlotConfirm);
            StartBuildingConstructionConfirmSignal.RemoveListener(OnStartBuildingConstructionConfirm);
            StartBuildingUpgradeConfirmSignal.RemoveListener(OnStartBuildingUpgradeConfirm);
            FinishBuildingConstructionConfirmSignal.RemoveListener(OnFinishBuildingConstructionConfirm);
            CollectResourcesConfirmSignal.RemoveListener(OnCollectResourcesConfirm);
            PlayerLevelUpEventSignal.RemoveListener(OnPlayerLevelUp);
            DemolishBuildingConfirmSignal.RemoveListener(OnDemolishBuildingConfirm);
            UnitLevelUpEventSignal.RemoveListener(OnUnitLevelUp);
            PrimeTimeEventSignal.RemoveListener(OnPrimeTime);
            PrimeDaysEventSignal.RemoveListener(OnPrimeDays);
            PrimeDayRewardsEventSignal.RemoveListener(OnPrimeDayRewards);
            PrivateOfferChestEventSignal.RemoveListener(OnPrivateOfferChest);
            QuestsCompletedEventSignal.RemoveListener(OnQuestsCompletedEvent);
            OpenContextMenuNavigationEventSignal.RemoveListener(OnOpenContextMenuNavigationEvent);
            SetSlotForHighlighNavigationEventSignal.RemoveListener(OnSetSlotForHighlighNavigationEventSignal);
            MainMenuButtonPressedSignal.RemoveListener(OnMainMenuButtonPressed);
        }

        /// <summary>
        /// Runs after navigation into the scene ends. Every check is dispatched without arguments,
        /// and the scene-loaded teaching event goes out only after all of them.
        /// </summary>
        private void OnNavigationFinished()
        {
            CheckPlayerLevelUpSignal.Dispatch();
            CheckUnitLevelUpSignal.Dispatch();
            CheckCompletedQuestLogQuestsSignal.Dispatch();
            CheckPrimeTimeSignal.Dispatch();
            CheckPrimeDaysSignal.Dispatch();
            CheckPrivateOfferChestSignal.Dispatch();
            CheckPrimeDayRewardsSignal.Dispatch();
            CheckUnitXpItemAvailableSignal.Dispatch();
            CheckReceivedPointEventRewardsSignal.Dispatch();
            TeachingGameEventSignal.Dispatch(TeachingGameEvent.SceneLoaded);
        }

        /// <summary>
        /// Redraws every slot the model lists, passing no callback; an empty id list leaves the
        /// view unchanged.
        /// </summary>
        void OnGetPlayerBaseInfoConfirm(IPlayerBaseModel model)
        {
            List<int> slotIds = model.GetSlotsIDs();
            for (int i = 0; i < slotIds.Count; i++)
            {
                int slotId = slotIds[i];
                View.UpdateSlot(model.GetSlot(slotId), null);
            }
        }

        /// <summary>
        /// This handler and the three after it each forward an argument-less event to one dialog or
        /// reward signal and keep no state.
        /// </summary>
        private void OnPrimeDayRewards()
        {
            GivePrimeDayRewardSignal.Dispatch();
        }

        private void OnPrimeDays()
        {
            OpenPrimeDaysDialogSignal.Dispatch();
        }

        private void OnPrimeTime()
        {
            OpenPrimeTimeDialogSignal.Dispatch();
        }

        private void OnPrivateOfferChest()
        {
            OpenPrivateOfferChestDialogSignal.Dispatch();
        }

        /// <summary>
        /// Opens one enqueued dialog per event, copying the event fields into dialog properties.
        /// The screen identifier's second part joins "UnitLevelUp_" with the unit's
        /// BalancingLevelID, so an id of 7 gives "UnitLevelUp_7" and events for different units get
        /// distinct identifiers. An empty list opens nothing.
        /// </summary>
        void OnUnitLevelUp(List<UnitLevelUpEventVO> levelUpEvents)
        {
            for (int i = 0; i < levelUpEvents.Count; i++)
            {
                var data = new UnitLevelUpDialogPropertiesVO
                {
                    UnitToLevelUp = levelUpEvents[i].UnitToLevelUp,
                    LastSeenLevelUp = levelUpEvents[i].LastSeenLevelUp,
                    LevelToShow = levelUpEvents[i].LevelToShow,
                    Stats = levelUpEvents[i].Stats
                };

                ScreenIdentifier identifier = new ScreenIdentifier("UnitLevelUp", "UnitLevelUp_" + data.UnitToLevelUp.BalancingLevelID);
                var openDialogVO = new OpenDialogVO(identifier, data);
                OpenDialogSignal.Dispatch(openDialogVO, DialogPriority.Enqueue);
            }
        }

        /// <summary>
        /// For each event, enqueues a level-up dialog keyed by level (level 12 gives "LevelUp_12"),
        /// then applies the event's slot models straight to their slot views with SetNodeState
        /// instead of going through View.UpdateSlot.
        /// </summary>
        void OnPlayerLevelUp(List<PlayerLevelUpEventVO> levelUpEvents)
        {
            for (int i = 0; i < levelUpEvents.Count; i++)
            {
                PlayerLevelUpDialogPropertiesVO dialogProperties = new PlayerLevelUpDialogPropertiesVO();
                dialogProperties.Level = levelUpEvents[i].PlayerLevel;
                dialogProperties.Rewards = levelUpEvents[i].Rewards;
                dialogProperties.Unlocks = levelUpEvents[i].Unlocks;

                OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("LevelUpDialog", "LevelUp_" + dialogProperties.Level), dialogProperties), DialogPriority.Enqueue);

                List<IPlayerBaseSlotModel> updatedSlots = levelUpEvents[i].PlayerBaseSlots;

                for (int j = 0; j < updatedSlots.Count; j++)
                {
                    IPlayerBaseSlotModel slot = updatedSlots[j];

                    BuildingSlotView slotView = View.GetSlotView(slot.SlotID);
                    slotView.SetNodeState(slot);
                }
            }
        }

        /// <summary>
        /// Null quest entries are skipped; each other quest gets its own enqueued dialog keyed
        /// "Quest_" plus the quest's Id.
        /// </summary>
        void OnQuestsCompletedEvent(List<IQuestModel> quests)
        {
            for (int i = 0; i < quests.Count; i++)
            {
                IQuestModel model = quests[i];

                if (model == null)
                {
                    continue;
                }

                QuestCompletedDialogPropertiesVO data = new QuestCompletedDialogPropertiesVO
                {
                    Quest = model
                };
                OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("QuestCompletedDialog", "Quest_"+ model.Id), data), DialogPriority.Enqueue);
            }
        }

        /// <summary>
        /// The first parameter is not read; success is decided by the Status inside the
        /// confirmation VO, and a missing slot model leaves the view unchanged.
        /// </summary>
        void OnUnlockSlotConfirm(ServerCommandStatus status, UnlockSlotConfirmVO confirmVo)
        {
            if (confirmVo.Status == CommandStatusEnum.Success && confirmVo.SlotModel != null)
            {
                View.UpdateSlot(confirmVo.SlotModel, null);
            }
        }

        /// <summary>
        /// Only this confirmation passes a callback to UpdateSlot. The callback makes the
        /// BuildingView it receives the tapped building and then runs the same
        /// camera-move-then-menu path as a tap.
        /// </summary>
        void OnStartBuildingConstructionConfirm(StartBuildingConstructionConfirmVO confirmVO, CommandStatusEnum status)
        {
            if (status == CommandStatusEnum.Success && confirmVO.Slot != null)
            {
                View.UpdateSlot(confirmVO.Slot, (buildingView) =>
                    {
                        currentlyTappedBuildingView = buildingView;
                        OpenContextMenu(true);
                    });
            }
        }

        /// <summary>
        /// Only Success and NotEnoughHardCurrency do anything; InvalidParameters, Failed and any
        /// status not listed are ignored.
        /// </summary>
        void OnFinishBuildingConstructionConfirm(ServerCommandStatus status, FinishBuildingConstructionConfirmVO confirmVo)
        {
            switch (confirmVo.Status)
            {
                case CommandStatusEnum.InvalidParameters:
                    break;
                case CommandStatusEnum.Failed:
                    break;
                case CommandStatusEnum.Success:
                    // After the slot is redrawn, the open context menu is refreshed if it belongs
                    // to this building or if no building is tapped.
                    if (confirmVo.Slot != null)
                    {
                        View.UpdateSlot(confirmVo.Slot, null);
                        UpdateContextMenuCallback(confirmVo.Slot.Building);
                    }
                    break;
                case CommandStatusEnum.NotEnoughHardCurrency:
                    // The missing amount comes from the first cost entry that is insufficient and
                    // has the resource id given in the predicate. The dialog's buy callback opens
                    // the hard-currency shop with the finish-building click source. This dialog
                    // uses ForceForeground, while the event dialogs above use Enqueue.
                    OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("MissingHCDialog", "Default"), new MissingHCDialogPropertiesVO
                    {
                        MissingHardCurrency = confirmVo.Cost.Find(cost => { return !cost.IsSufficient && cost.ResourceId == 101000001; }).MissingAmount,
                        OnBuyHardCurrency = () =>
                        {
                            OpenShopDialogSignal.Dispatch(main.utils.tracking.constants.ClickSourceIdConstants.FinishBuilding, ShopTypeEnum.HardCurrencyShop);
                        }
                    }), DialogPriority.ForceForeground);
                    break;
            }
        }

        /// <summary>
        /// Only Success redraws the slot; unlike construction and upgrade, no context-menu update
        /// follows.
        /// </summary>
        private void OnDemolishBuildingConfirm(DemolishBuildingConfirmVO confirmVo, CommandStatusEnum status)
        {
            switch (status)
            {
                case CommandStatusEnum.Success:
                {
                    View.UpdateSlot(confirmVo.SlotModel, null);
                    break;
                }
            }
        }

        /// <summary>
        /// The selected building is set before the checks, whether or not anything was collected.
        /// The storage checks use &gt;=, so a fuel amount of 500 against a capacity of 500 counts
        /// as full. A building carries one ResourceId, so at most one of the two teaching
        /// dispatches can happen per confirmation.
        /// </summary>
        void OnCollectResourcesConfirm(CollectResourceConfirmVO collectResVo)
        {
            this.View.SelectedBuilding = collectResVo.SlotModel.Building;
            if (collectResVo.PlayerFuelAmount >= collectResVo.BaseFuelStorageCapacity && collectResVo.SlotModel.Building.ResourceId == 101000002)
            {
                this.TeachingGameEventSignal.Dispatch(teachings.enums.TeachingGameEvent.CollectResourceFullStorage);                
            }
            if (collectResVo.PlayerSteelAmount >= collectResVo.BaseSteelStorageCapacity && collectResVo.SlotModel.Building.ResourceId == 101000003)
            {
                this.TeachingGameEventSignal.Dispatch(teachings.enums.TeachingGameEvent.CollectResourceFullStorage);                
            }
            // The collection effect plays only if fuel or steel was actually collected.
            if (collectResVo.IsFuelCollected || collectResVo.IsSteelCollected)
            {
                this.View.ShowResourceCollectedEffect(collectResVo);
            }
        }

        /// <summary>
        /// The status parameter is not checked; any confirmation carrying a slot redraws it and
        /// refreshes the matching context menu.
        /// </summary>
        void OnStartBuildingUpgradeConfirm(StartBuildingUpgradeConfirmVO confirmVO, CommandStatusEnum status)
        {
            if (confirmVO.Slot != null)
            {
                this.View.UpdateSlot(confirmVO.Slot, null);

                UpdateContextMenuCallback(confirmVO.Slot.Building);
            }
        }

        /// <summary>
        /// Any tap removes the slot highlight first, even one that hits nothing. Picked objects are
        /// routed by tag, and tags other than the two listed are ignored.
        /// </summary>
        void OnSimpleTap(Gesture gesture)
        {
            TurnOffHighlightOnSlot();

            if (gesture.pickedObject != null)
            {
                switch (gesture.pickedObject.tag)
                {
                    case "BuildingSlot":
                        OnBuildingSlotTap(gesture.pickedObject);
                        break;
                    case "Building":
                        OnBuildingTap(gesture.pickedObject);
                        break;
                }
            }
        }

        /// <summary>
        /// Objects tagged as slots but lacking a BuildingSlotView do nothing. Unlocked is tested
        /// before CanUnlock, so an unlocked slot always opens building selection; a slot that is
        /// neither gets an info alert.
        /// </summary>
        void OnBuildingSlotTap(GameObject slotObject)
        {
            BuildingSlotView slotView = slotObject.GetComponent<BuildingSlotView>();

            if (slotView != null)
            {
                if (slotView.Unlocked)
                {
                    OpenBuildingSelectionDialogSignal.Dispatch(slotView.SlotID);
                }
                else if (slotView.CanUnlock)
                {
                    this.OpenUnlockSlotDialogSignal.Dispatch(slotView.SlotID);
                }
                else
                {
                    ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Info, "alert_tappingPermaLockedSlot"));
                }
            }
        }

        void OnBuildingTap(GameObject buildingObject)
        {
            //Should we clear the currently tapped building. E.g. A dialog has been open with adjustments on the currently open building. When the dialog is closed 
            //we do not want to clear the tapped building in case the user tries to adjust another building.
            canClearCurrentlyTappedBuildingView = this.currentlyTappedBuildingView == null;

            // The building's model becomes the view's selected building as soon as the tapped
            // object's component is read.
            currentlyTappedBuildingView = buildingObject.GetComponent<BuildingView>();
            this.View.SelectedBuilding = this.currentlyTappedBuildingView.Model;

            if (currentlyTappedBuildingView != null)
            {
                // Resource producers wait for the resource check result before the menu path
                // continues; every other building goes straight to the camera move and menu.
                if (currentlyTappedBuildingView.IsResourceProducer)
                {
                    // The added listener is the OpenContextMenu overload that matches the confirm
                    // signal's parameter type. OpenContextMenu(BuildingView) removes it again, so
                    // it stays attached only until a menu actually opens.
                    CheckResourceConfirmSignal.AddListener(OpenContextMenu);

                    CheckResourceSignal.Dispatch(currentlyTappedBuildingView.ModelUniqueId);
                }
                else
                {
                    OpenContextMenu(true);
                }
            }
        }       

        /// <summary>
        /// Clearing the reference after switching the highlight off makes any later call a no-op
        /// until a new slot is highlighted.
        /// </summary>
        private void TurnOffHighlightOnSlot()
        {
            if (this.highlightedSlotView != null)
            {
                this.highlightedSlotView.SetHighlightState(false);
                this.highlightedSlotView = null;
            }
        }

        /// <summary>
        /// This only records the slot and switches the previous one off if it is a different slot;
        /// it does not switch the new slot's highlight on. An id with no slot view leaves the
        /// current highlight unchanged.
        /// </summary>
        private void OnSetSlotForHighlighNavigationEventSignal(int slotId)
        {
            BuildingSlotView slotView = this.View.GetSlotView(slotId);

            if (slotView != null) 
            {
                if (this.highlightedSlotView != null && this.highlightedSlotView != slotView)
                {
                    this.highlightedSlotView.SetHighlightState(false);
                }
                this.highlightedSlotView = slotView;
            }
        }

        void OnMainMenuButtonPressed()
        {
            TurnOffHighlightOnSlot();
        }

        /// <summary>
        /// Unlike a tap, this path skips the camera move and the resource check and opens the menu
        /// immediately for the building found by key; an unknown key does nothing.
        /// </summary>
        void OnOpenContextMenuNavigationEvent(ServerEntityKey buildingKey)
        {
            BuildingView buildingView = this.View.GetBuildingView(buildingKey);

            if (buildingView != null)
            {
                currentlyTappedBuildingView = buildingView;

                OpenContextMenu(buildingView);
            }
        }

        /// <summary>
        /// Common end of every menu path. It detaches the one-shot resource-check listener,
        /// attaches the button listener and asks for the menu by the building's unique id.
        /// </summary>
        private void OpenContextMenu(BuildingView buildingView)
        {           
            CheckResourceConfirmSignal.RemoveListener(OpenContextMenu);

            ContextMenuButtonPressedSignal.AddListener(OnContextMenuButtonPressed);

            OpenBaseBuildingContextMenuSignal.Dispatch(new OpenBaseBuildingContextMenuVO()
            {
                ModelUniqueId = buildingView.ModelUniqueId
            });
        }

        /// <summary>
        /// A false result from the resource check opens nothing, and the tapped building stays set.
        /// </summary>
        void OpenContextMenu(bool canOpenCtxMenu)
        {
            if (canOpenCtxMenu)
            {
                Vector3 position = this.currentlyTappedBuildingView.transform.position;
                // Buildings placed below a height of 5 get their box collider's center added to
                // the target. A building at y=0 with a collider center of (0, 2, 0) is therefore
                // framed 2 units higher.
                if (position.y < 5f)
                {
                    position += this.currentlyTappedBuildingView.GetComponent<BoxCollider>().center;
                }
                // The callback rereads the field when the camera arrives. If a button press
                // cleared it meanwhile, no menu opens; if another building was tapped, the menu
                // opens for that one.
                this.View.Camera.MoveToTargetPosition(position, () =>
                {
                    BuildingView buildingView = currentlyTappedBuildingView;
                    if (buildingView != null)
                    {
                        this.OpenContextMenu(buildingView);
                    }
                });
            }            
        }

        /// <summary>
        /// The button listener is detached on a null press or on a button that does not keep the
        /// menu open. A press whose button VO is null keeps the listener attached and reaches none
        /// of the actions.
        /// </summary>
        void OnContextMenuButtonPressed(ContextMenuButtonPressedVO ctxMenuButtonPressedVo)
        {
            if (ctxMenuButtonPressedVo == null || (ctxMenuButtonPressedVo.ContextMenuButtonVo != null && !ctxMenuButtonPressedVo.ContextMenuButtonVo.IsKeepContextMenuOpenAfterClick))
            {
                ContextMenuButtonPressedSignal.RemoveListener(OnContextMenuButtonPressed);
            }
                        
            if (ctxMenuButtonPressedVo!= null && ctxMenuButtonPressedVo.ContextMenuButtonVo != null)
            {
                IContextMenuItemModel selectedItem = ctxMenuButtonPressedVo.ItemModel;
                
                switch (ctxMenuButtonPressedVo.ContextMenuButtonVo.ButtonType)
                {
                    case ContextMenuButtonType.CollectResources:
                        CollectResourcesSignal.Dispatch(selectedItem.SlotId);
                        break;

                    // Skip and FreeSkip send the same request and differ only in IsInstant: true
                    // for Skip, false for FreeSkip.
                    case ContextMenuButtonType.Skip:
                        FinishBuildingConstructionSignal.Dispatch(new main.vos.FinishBuildingConstructionVO
                        {
                            ItemId = selectedItem.ModelUniqueId,
                            IsInstant = true
                        });
                        break;
                    case ContextMenuButtonType.FreeSkip:
                        FinishBuildingConstructionSignal.Dispatch(new main.vos.FinishBuildingConstructionVO
                        {
                            ItemId = selectedItem.ModelUniqueId,
                            IsInstant = false
                        });
                        break;
                    case ContextMenuButtonType.Alliance:
                        // The alliance dialog needs the player's current level to be at least the
                        // service's required level. With a requirement of 10 and a player at level
                        // 9, an alert is shown instead, with {PLAYERLEVEL} filled with 10.
                        int minPlayerLevel = AllianceService.GetRequiredPlayerLevel();
                        bool isUnlocked = minPlayerLevel <= GameEntityService.GetOwnPlayer().GetCurrentLevel();

                        if (isUnlocked)
                        {
                            this.OpenAllianceDialogSignal.Dispatch(new OpenAllianceDialogVO());
                        }
                        else
                        {
                            ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Information, "generic_information_levelRequirement", new Hashtable{{"{PLAYERLEVEL}", minPlayerLevel}}));
                        }
                        break;
                    case ContextMenuButtonType.Upgrade:
                        this.OpenConstructionConfirmationDialogSignal.Dispatch(new OpenConstructionConfirmationDialogSignalVO()
                        {
                            ItemId = selectedItem.ModelUniqueId,
                            IsUpgrade = true
                        });
                        break;
                    case ContextMenuButtonType.Info:
                        this.OpenBuildingInfoDialogSignal.Dispatch(new OpenBuildingInfoDialogSignalVo()
                        {
                            ItemId = selectedItem.ModelUniqueId
                        });
                        break;
                    case ContextMenuButtonType.Demolish:
                        this.OpenDemolishConfirmationDialogSignal.Dispatch(selectedItem.ModelUniqueId);
                        break;
                }
            }

            // When another building was already tapped at the time of the last building tap, the
            // flag is false, so the tapped building and the selection survive this press for the
            // next adjustment.
            if (canClearCurrentlyTappedBuildingView)
            {
                currentlyTappedBuildingView = null;
                this.View.SelectedBuilding = null;
            }            
        }

        /// <summary>
        /// Sends a menu update for a changed building when no building is tapped or when its unique
        /// id equals the tapped building's. If the tapped building has id 5, a change to building 5
        /// refreshes the menu and a change to building 8 does not. A null building sends nothing.
        /// </summary>
        void UpdateContextMenuCallback(IPlayerBaseBuildingModel building)
        {
            if (building != null)
            {
                if (currentlyTappedBuildingView == null || (currentlyTappedBuildingView != null && building.ModelUniqueId == currentlyTappedBuildingView.ModelUniqueId))
                {
                    UpdateBaseBuildingContextMenuSignal.Dispatch(new UpdateBaseBuildingContextMenuVO()
                    {
                        ModelUniqueId = building.ModelUniqueId
                    });
                }
            }
        }
    }
}
