/*
 * Runs scripted tutorial steps on the base-management screen. HandleAction takes one
 * NavigationActionModel at a time and matches its Type and its Params subtype. It then moves the
 * camera, shows spotlights or arrows on TutorialPanelView, sets teaching flags, opens dialogs, or
 * simulates taps on the scene's singleton views. Every step it accepts reports completion through
 * ActionFinished. That call happens at once, after a delayed Invoke, after a coroutine, or later
 * from a tap callback or a signal listener registered for the step. Each such listener removes
 * itself once its result arrives, and private flags carry knowledge from one step into a later
 * one.
 */
using System.Collections;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.contexts.basemanagement.view.signals;
using com.elroria.actionRTS.contexts.basemanagement.view.signals.ui;
using com.elroria.actionRTS.contexts.basemanagement.view.views.basemanagement;
using com.elroria.actionRTS.contexts.basemanagement.view.views.ui;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.navigation.enums;
using com.elroria.actionRTS.navigation.model.param;
using com.elroria.actionRTS.navigation.signals;
using com.elroria.actionRTS.navigation.view.mediators;
using com.elroria.actionRTS.teachings.controller.services;
using com.elroria.actionRTS.ui.controller.services;
using com.elroria.actionRTS.ui.controller.signals;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.vos;
using com.elroria.ggLog;
using com.elroria.network.enums;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.basemanagement.view.mediators.navigation
{
    /// <summary>
    /// Tutorial navigation handler for the base-management context. Returning true means this class
    /// owns the action and will call ActionFinished, or has already called it. Returning false, or
    /// deferring to the base class, means the action was not handled here. Views are reached
    /// through their static Instance properties, so each branch must cope with the view not being
    /// open yet.
    /// </summary>
    public class BaseManagementNavigationHandlerMediator : ANavigationHandlerMediator
    {

        #region Fields

        /// <summary>
        /// Set to true in InstantRepairCallback. OnUnitRepaired reads it to decide whether a repair
        /// confirmation came from the tutorial's own simulated tap or needs a
        /// NavigationStepWasSkippedSignal.
        /// </summary>
        private bool InstantRepairWasPushed;
        /// <summary>
        /// Set in BuildingConstructionInstantFinishCallback just before the free-skip button is
        /// clicked. OnFinishBuildingConstruction reads it and then clears it, so each confirmation
        /// is judged against the most recent tap only.
        /// </summary>
        private bool BuildingConstructionInstantFinishedWasPushed;
        /// <summary>
        /// Becomes true after a successful quest-reward collection. The PlayerLevelUpDialogShown
        /// wait then skips dispatching CheckPlayerLevelUpSignal and relies on
        /// PlayerLevelUpEventSignal arriving on its own.
        /// </summary>
        private bool serverWillSendEntityUpdates;
        /// <summary>
        /// Becomes true once the free-skip context-menu button has been clicked by the tutorial.
        /// The QuestDialogShown wait then skips dispatching CheckCompletedQuestLogQuestsSignal.
        /// </summary>
        private bool serverWillSendBuildingUpgradedInfo;

        #endregion

        #region Injections

        /// <summary>
        /// Dispatched by the OpenContextMenu step with the server key of the building in the
        /// requested slot.
        /// </summary>
        [Inject]
        public OpenContextMenuNavigationEventSignal OpenContextMenuNavigationEventSignal { get; set; }

        /// <summary>
        /// Dispatched by the Highlight step with the target's configured ID after the slot view has
        /// been switched to its highlighted state.
        /// </summary>
        [Inject]
        public SetSlotForHighlighNavigationEventSignal SetSlotForHighlighNavigationEventSignal { get; set; }

        /// <summary>
        /// Dispatched when the tutorial's ArmyManagement tap completes, and by OpenDialog when the
        /// army dialog is not already open.
        /// </summary>
        [Inject]
        public OpenArmyManagementDialogSignal OpenArmyManagementDialogSignal { get; set; }

        /// <summary>
        /// Listened to only while a simulated repair tap is pending. OnRepairUnitConfirm removes
        /// the listener on a response or a validation error.
        /// </summary>
        [Inject]
        public StartRepairUnitConfirmSignal StartRepairUnitConfirmSignal { get; set; }

        /// <summary>
        /// Listened to only while a simulated instant-repair tap is pending. OnUnitRepaired removes
        /// the listener on the first confirmation of any status.
        /// </summary>
        [Inject]
        public FinishRepairUnitConfirmSignal FinishRepairUnitConfirmSignal { get; set; }

        /// <summary>
        /// Shared by the build and instant-build steps. Each adds its own handler
        /// (OnStartBuildingConstruction or OnStartInstantBuildingConstruction), and that handler
        /// removes only itself.
        /// </summary>
        [Inject]
        public StartBuildingConstructionConfirmSignal StartBuildingConstructionConfirmSignal { get; set; }

        /// <summary>
        /// Listened to by OnFinishBuildingConstruction while the free-skip instant-finish step is
        /// pending.
        /// </summary>
        [Inject]
        public FinishBuildingConstructionConfirmSignal FinishBuildingConstructionConfirmSignal { get; set; }

        /// <summary>
        /// Listened to by OnStartBuildingUpgrade while the BuildButton_Upgrade step is pending.
        /// </summary>
        [Inject]
        public StartBuildingUpgradeConfirmSignal StartBuildingUpgradeConfirmSignal { get; set; }

        /// <summary>
        /// Dispatched with the selected slot's SlotID once the simulated slot tap completes.
        /// </summary>
        [Inject]
        public OpenBuildingSelectionDialogSignal OpenBuildingSelectionDialogSignal { get; set; }

        /// <summary>
        /// Dispatched when the tutorial's simulated tap on the quest button completes.
        /// </summary>
        [Inject]
        public OpenQuestDialogSignal OpenQuestDialogSignal { get; set; }

        /// <summary>
        /// Listened to by OnCollectQuestReward while the quest-completed Collect step is pending.
        /// </summary>
        [Inject]
        public CollectQuestRewardsConfirmSignal CollectQuestRewardsConfirmSignal { get; set; }

        /// <summary>
        /// Listened to by OnPlayerLevelUp during the PlayerLevelUpDialogShown wait. The first event
        /// of any content ends the wait.
        /// </summary>
        [Inject]
        public PlayerLevelUpEventSignal PlayerLevelUpEventSignal { get; set; }

        /// <summary>
        /// Dispatched when a repair or construction confirmation arrives but the matching "was
        /// pushed" flag is false.
        /// </summary>
        [Inject]
        public NavigationStepWasSkippedSignal NavigationStepWasSkippedSignal { get; set; }

        /// <summary>
        /// Dispatched by the PlayerLevelUpDialogShown wait unless serverWillSendEntityUpdates is
        /// set, so a pending level-up can still raise PlayerLevelUpEventSignal.
        /// </summary>
        [Inject]
        public CheckPlayerLevelUpSignal CheckPlayerLevelUpSignal { get; set; }

        /// <summary>
        /// Dispatched by the QuestDialogShown wait unless serverWillSendBuildingUpgradedInfo is
        /// set.
        /// </summary>
        [Inject]
        public CheckCompletedQuestLogQuestsSignal CheckCompletedQuestLogQuestsSignal { get; set; }

        /// <summary>
        /// Listened to during the NoDialogLeftOpen wait. OnAllDialogClosed re-checks the dialog
        /// service before the step can finish.
        /// </summary>
        [Inject]
        public AllDialogClosedSignal AllDialogClosedSignal { get; set; }

        /// <summary>
        /// Queried for the current dialog and for whether any dialogs remain in history or in the
        /// queue.
        /// </summary>
        [Inject]
        public IDialogService DialogService { get; set; }

        /// <summary>
        /// Receives the flag set carried by a SetFlag action.
        /// </summary>
        [Inject]
        public ITeachingsService TeachingsService { get; set; }

        /// <summary>
        /// Supplies the slot models that GetEmptySlotIdByType scans.
        /// </summary>
        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns the SlotID of the first slot, in GetSlotsAvailable order, whose Unlocked flag is
        /// true and whose Type equals the argument. It returns -1 when no slot matches or the list
        /// is empty. Callers pass the result straight to BaseManagementView.GetSlotView, so -1
        /// reaches that lookup when nothing matches.
        /// </summary>
        private int GetEmptySlotIdByType(SlotType type)
        {
            // The list is fetched fresh on every call, so unlocks made during the tutorial are
            // seen by later steps.
            List<IPlayerBaseSlotModel> slots = PlayerBaseService.GetSlotsAvailable();
            for (int i = 0; i < slots.Count; i++)
            {
                // Occupancy is not examined here; the match rests only on Unlocked and Type.
                // Example: with slots [locked Unit 5, unlocked Building 6, unlocked Unit 7], the
                // result is 7.
                if (slots[i].Unlocked && slots[i].Type == type)
                {
                    return slots[i].SlotID;
                }
            }
            // -1 is the "not found" value here.
            return -1;
        }

        #endregion

        #region Override methods

        /// <summary>
        /// Dispatches on action.Type through a chain of independent if blocks, casting
        /// action.Params to the subtype that type expects. A matched block returns true after
        /// starting or finishing the step. ShowDarkOverlay and WaitForGameEvent return false when
        /// nothing inside them matches. Other blocks that do not match fall through to the next
        /// check and finally to base.HandleAction. Most failure paths log a Tutorial warning and
        /// still call ActionFinished, so a missing view does not stall the sequence.
        /// </summary>
        public override bool HandleAction(NavigationActionModel action)
        {
            //FocusCameraTo - target: ALL BUILDINGS and SLOTS
            if (action.Type == NavigationActionType.FocusCamera)
            {
                // The cast yields null when Params is not the FocusCamera subtype; that case goes
                // to the else branch and finishes at once.
                NavigationActionParam_FocusCamera focusCameraParams = action.Params as NavigationActionParam_FocusCamera;
                // Only building and slot targets move the camera. Any other target type finishes
                // immediately so the sequence moves on.
                if ((focusCameraParams != null) && ((focusCameraParams.TargetObject.Type == NavigationActionTargetObjectType.BaseManagementBuilding)
                    || focusCameraParams.TargetObject.Type == NavigationActionTargetObjectType.BaseManagementSlot))
                {
                    // Stays null if none of the name-based lookups below resolves a slot.
                    BuildingSlotView targetSlot = null;
                    var baseManagementView = BaseManagementView.Instance;

                    // "SelectedResourceBuilding" is resolved from the building currently selected
                    // in BaseManagementView. One of two ResourceIds maps to one of two fixed slot
                    // ids; any other id, or no selection, leaves targetSlot null.
                    if (focusCameraParams.TargetObject.Name == "SelectedResourceBuilding")
                    {
                        if (baseManagementView.SelectedBuilding != null)
                        {
                            if (baseManagementView.SelectedBuilding.ResourceId == 101000002)
                            {
                                targetSlot = baseManagementView.GetSlotView(120000017);
                            }
                            else if (baseManagementView.SelectedBuilding.ResourceId == 101000003)
                            {
                                targetSlot = baseManagementView.GetSlotView(120000018);
                            }
                        }
                    }
                    else if (focusCameraParams.TargetObject.Name == "EmptyUnitSlot")
                    {
                        // "EmptyUnitSlot" picks the first unlocked Unit slot, or asks GetSlotView
                        // for -1 when there is none.
                        targetSlot = baseManagementView.GetSlotView(GetEmptySlotIdByType(SlotType.Unit));
                    }
                    else
                    {
                        // Any other name uses the numeric ID configured on the target object as
                        // the slot id.
                        targetSlot = baseManagementView.GetSlotView(focusCameraParams.TargetObject.ID);

                    }

                    if (targetSlot != null)
                    {
                        // The camera target starts at the slot's world position.
                        Vector3 moveToTarget = targetSlot.transform.position;
                        // Slots whose position is below y = 5 are raised by the collider's center
                        // offset, which is added unchanged. Example: position (10, 0, 4) with
                        // center (0, 2.5, 0) gives (10, 2.5, 4); a slot at y = 7 keeps its
                        // position.
                        if (moveToTarget.y < 5)
                        {
                            moveToTarget += targetSlot.GetComponent<BoxCollider>().center;
                        }

                        // ActionFinished is passed as the arrival callback, so this step completes
                        // only when the camera move reports that it is done.
                        BaseManagementView.Instance.Camera.MoveToTargetPosition(moveToTarget, ActionFinished);
                    }
                    else
                    {
                        GGLog.LogError("No slot found with ID " + focusCameraParams.TargetObject.ID, LogMessageType.GameLogic);
                    }
                }
                else
                {
                    ActionFinished();
                }
                // Returned on both the moved and the not-moved paths, because this handler has
                // taken the action.
                return true;
            }

            #region Show dark overlay

            // Each target type below shows a spotlight over one UI or 3D object and then finishes
            // at once. Only the interaction itself is left for later steps. The block returns
            // false when Params is the wrong subtype, the target object is null, or the target
            // type is not listed.
            if (action.Type == NavigationActionType.ShowDarkOverlay)
            {
                NavigationActionParam_ShowDarkOverlay showDarkOverlayParam = action.Params as NavigationActionParam_ShowDarkOverlay;
                // Fetched once for all target types. Each branch checks it for null, except the
                // ResourcesPanel branch.
                TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                if (showDarkOverlayParam != null && showDarkOverlayParam.TargetObject != null)
                {
                    // MainUI targets are buttons on the main menu panel, chosen by name.
                    if (showDarkOverlayParam.TargetObject.Type == NavigationActionTargetObjectType.MainUI)
                    {
                        MainMenuPanelView mainMenuPanel = MainMenuPanelView.Instance;

                        if (mainMenuPanel != null)
                        {
                            if (tutorialPanelView != null)
                            {
                                string name = showDarkOverlayParam.TargetObject.Name;
                                if (name == "ArmyManagement")
                                {
                                    // "ArmyManagement" spotlights the army button's game object;
                                    // "QuestButton" uses the panel's Quests object directly.
                                    tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, mainMenuPanel.ArmyManagementButton.gameObject);
                                }
                                else if (name == "QuestButton")
                                {
                                    tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, mainMenuPanel.Quests);
                                }
                                else
                                {
                                    GGLog.LogWarning("Invalid target button name!", LogMessageType.Tutorial);
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                            }
                        }
                        else
                        {
                            GGLog.LogWarning("Open MainMenuPanelView before " + action.Type, LogMessageType.Tutorial);
                        }

                        // Called even after a warning, so a missing panel or an unknown name does
                        // not block the tutorial.
                        ActionFinished();
                        return true;
                    }
                    else if (showDarkOverlayParam.TargetObject.Type == NavigationActionTargetObjectType.ArmyManagementDialog)
                    {
                        // The army dialog's targets depend on its unit repair list, which may be
                        // empty.
                        ArmyManagementDialogView armyManagementDialogView = ArmyManagementDialogView.Instance;
                        string name = showDarkOverlayParam.TargetObject.Name;

                        if (armyManagementDialogView != null)
                        {
                            if (tutorialPanelView != null)
                            {
                                if (name == "RepairButton")
                                {
                                    // With no repair entries this returns false without calling
                                    // ActionFinished, which reports the action as unhandled.
                                    if (armyManagementDialogView.UnitRepairInfoViewsList.Count < 1)
                                    {
                                        GGLog.LogWarning("There's no units requiring repair!", LogMessageType.Tutorial);
                                        return false;
                                    }

                                    // The first entry in the repair list is the one highlighted.
                                    GameObject obj = armyManagementDialogView.UnitRepairInfoViewsList[0].RepairButtonArea.gameObject;
                                    tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, obj);
                                }
                                else if (name == "InstantFinishButton")
                                {
                                    if (armyManagementDialogView.UnitRepairInfoViewsList.Count < 1)
                                    {
                                        GGLog.LogWarning("There's no units requiring repair!", LogMessageType.Tutorial);
                                        return false;
                                    }

                                    GameObject obj = armyManagementDialogView.UnitRepairInfoViewsList[0].RepairButtonArea.gameObject;
                                    tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, obj);
                                }
                                else if (name == "BackButton")
                                {
                                    // The back button needs no list entry, so it has no emptiness
                                    // check.
                                    GameObject obj = armyManagementDialogView.ButtonBack.gameObject;
                                    tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, obj);
                                }
                                else
                                {
                                    // Unknown names also return false here, unlike most other
                                    // target types, which log and finish.
                                    GGLog.LogWarning("Target name is invalid!", LogMessageType.Tutorial);
                                    return false;
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                            }
                        }
                        else
                        {
                            GGLog.LogWarning("Open ArmyManagementDialogView before " + action.Type, LogMessageType.Tutorial);
                        }

                        // Reached when a spotlight was shown or when the dialog or tutorial panel
                        // was missing.
                        ActionFinished();
                        return true;
                    }
                    else if (showDarkOverlayParam.TargetObject.Type == NavigationActionTargetObjectType.BaseManagementSlot)
                    {
                        // Resolves a slot with the same three rules as the FocusCamera step:
                        // selected resource building, first empty unit slot, or configured ID.
                        BuildingSlotView targetSlot = null;
                        var baseManagementView = BaseManagementView.Instance;

                        if (showDarkOverlayParam.TargetObject.Name == "SelectedResourceBuilding")
                        {
                            if (baseManagementView.SelectedBuilding != null)
                            {
                                if (baseManagementView.SelectedBuilding.ResourceId == 101000002)
                                {
                                    targetSlot = baseManagementView.GetSlotView(120000017);
                                }
                                else if (baseManagementView.SelectedBuilding.ResourceId == 101000003)
                                {
                                    targetSlot = baseManagementView.GetSlotView(120000018);
                                }
                            }
                        }
                        else if (showDarkOverlayParam.TargetObject.Name == "EmptyUnitSlot")
                        {
                            targetSlot = baseManagementView.GetSlotView(GetEmptySlotIdByType(SlotType.Unit));
                        }
                        else
                        {
                            targetSlot = baseManagementView.GetSlotView(showDarkOverlayParam.TargetObject.ID);
                        }

                        if (tutorialPanelView != null && targetSlot != null)
                        {
                            // 3D slots use the Object3d area type, and the configured
                            // InteractionSize is passed through as the spotlight size.
                            tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, targetSlot.gameObject,
                                showDarkOverlayParam.InteractionSize);
                        }
                        else
                        {
                            // One message covers both a missing slot and a missing tutorial panel,
                            // since both are checked together.
                            GGLog.LogWarning("Slot view not found or OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                        }

                        ActionFinished();
                        return true;
                    }
                    else if (showDarkOverlayParam.TargetObject.Type == NavigationActionTargetObjectType.BuildingSelectionDialog)
                    {
                        // Building entries in the selection dialog are looked up by the target's
                        // numeric ID.
                        BuildingSelectionDialogView buildingSelectionDialogView = BuildingSelectionDialogView.Instance;
                        if (buildingSelectionDialogView != null)
                        {
                            if (tutorialPanelView != null)
                            {
                                // A null result means the dialog has no entry for that ID.
                                BuildingInfoView buildingView = buildingSelectionDialogView.GetBuildingInfo(showDarkOverlayParam.TargetObject.ID);

                                if (buildingView != null)
                                {
                                    tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, buildingView.gameObject);
                                }
                                else
                                {
                                    GGLog.LogWarning("There's no buildings to build!", LogMessageType.Tutorial);
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                            }
                        }
                        else
                        {
                            GGLog.LogWarning("Open BuildingSelectionDialog before " + action.Type, LogMessageType.Tutorial);
                        }

                        ActionFinished();
                        return true;
                    }
                    else if (showDarkOverlayParam.TargetObject.Type == NavigationActionTargetObjectType.ConstructionBusyDialog)
                    {
                        // The busy dialog has only one addressable button, "ButtonInstantFinish".
                        ConstructionBusyDialogView constructionBusyDialog = ConstructionBusyDialogView.Instance;
                        if (constructionBusyDialog != null)
                        {
                            if (tutorialPanelView != null)
                            {
                                string buttonName = showDarkOverlayParam.TargetObject.Name;

                                if (buttonName == "ButtonInstantFinish")
                                {
                                    GameObject obj = constructionBusyDialog.InstantFinishButton.gameObject;
                                    tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, obj);
                                }
                                else
                                {
                                    GGLog.LogWarning("Invalid button name!", LogMessageType.Tutorial);
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                            }
                        }
                        else
                        {
                            GGLog.LogWarning("Open ConstructionBusyDialogView before " + action.Type, LogMessageType.Tutorial);
                        }

                        ActionFinished();
                        return true;
                    }
                    else if (showDarkOverlayParam.TargetObject.Type == NavigationActionTargetObjectType.ConstructionConfirmationDialog)
                    {
                        // The confirmation dialog accepts "BuildButton" and "ButtonInstantBuild".
                        ConstructionConfirmationDialogView constructionConfirmationDialogView = ConstructionConfirmationDialogView.Instance;
                        string buttonName = showDarkOverlayParam.TargetObject.Name;

                        if (constructionConfirmationDialogView != null)
                        {
                            if (tutorialPanelView != null)
                            {
                                if (buttonName == "BuildButton")
                                {
                                    GameObject obj = constructionConfirmationDialogView.BuildButton.gameObject;
                                    tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, obj);
                                }
                                else if (buttonName == "ButtonInstantBuild")
                                {
                                    GameObject obj = constructionConfirmationDialogView.InstantBuildButton.gameObject;
                                    tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, obj);
                                }
                                else
                                {
                                    GGLog.LogWarning("Target name is invalid!", LogMessageType.Tutorial);
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                            }
                        }
                        else
                        {
                            GGLog.LogWarning("Open ConstructionConfirmationDialogView before " + action.Type, LogMessageType.Tutorial);
                        }

                        ActionFinished();
                        return true;
                    }
                    else if (showDarkOverlayParam.TargetObject.Type == NavigationActionTargetObjectType.ContextMenu)
                    {
                        // Context-menu targets are looked up by button type. "InstantFinish" maps
                        // to the FreeSkip button and "Upgrade" to the Upgrade button.
                        ContextMenuPanelView contextMenu = ContextMenuPanelView.Instance;
                        string buttonName = showDarkOverlayParam.TargetObject.Name;

                        if (contextMenu != null)
                        {
                            if (tutorialPanelView != null)
                            {
                                if (buttonName == "InstantFinish")
                                {
                                    // When no FreeSkip button exists, nothing is shown and no
                                    // warning is logged, but the step still finishes below.
                                    ContextMenuButtonView instantFinishBtnView = contextMenu.GetButtonView(ContextMenuButtonType.FreeSkip);
                                    if (instantFinishBtnView != null)
                                    {
                                        // The spotlight uses the button's dedicated
                                        // TutorialHighlightArea rather than the button object, so
                                        // that area must be assigned on the view.
                                        if (instantFinishBtnView.TutorialHighlightArea != null)
                                        {
                                            tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI,
                                            instantFinishBtnView.TutorialHighlightArea);
                                        }
                                        else
                                        {
                                            GGLog.LogWarning("Highlight area is not assigned!", LogMessageType.Tutorial);
                                        }
                                    }
                                }
                                else if (buttonName == "Upgrade")
                                {
                                    ContextMenuButtonView upgradeBtnView = contextMenu.GetButtonView(ContextMenuButtonType.Upgrade);
                                    if (upgradeBtnView != null)
                                    {
                                        if (upgradeBtnView.TutorialHighlightArea != null)
                                        {
                                            tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, upgradeBtnView.TutorialHighlightArea);
                                        }
                                        else
                                        {
                                            GGLog.LogWarning("Highlight area is not assigned!", LogMessageType.Tutorial);
                                        }
                                    }
                                }
                                else
                                {
                                    GGLog.LogWarning("Target name is invalid!", LogMessageType.Tutorial);
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                            }
                        }
                        else
                        {
                            GGLog.LogWarning("Open ContextMenuPanelView before " + action.Type, LogMessageType.Tutorial);
                        }

                        ActionFinished();
                        return true;
                    }
                    else if (showDarkOverlayParam.TargetObject.Type == NavigationActionTargetObjectType.QuestsDialog)
                    {
                        // "ShowMe" spotlights the highlight area of the dialog's recommended quest
                        // entry.
                        QuestDialogView questsDialogView = QuestDialogView.Instance;
                        if (questsDialogView != null)
                        {
                            if (tutorialPanelView != null)
                            {
                                string name = showDarkOverlayParam.TargetObject.Name;
                                if (name == "ShowMe")
                                {
                                    QuestInfoView recommendedQuestInfo = questsDialogView.RecommendedQuestInfo;
                                    tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI,
                                        recommendedQuestInfo.ShowMeButtonHighlightArea);
                                }
                                else
                                {
                                    GGLog.LogWarning("Invalid target button name!", LogMessageType.Tutorial);
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                            }
                        }
                        else
                        {
                            GGLog.LogWarning("Open MainMenuPanelView before " + action.Type, LogMessageType.Tutorial);
                        }

                        ActionFinished();
                        return true;
                    }
                    else if (showDarkOverlayParam.TargetObject.Type == NavigationActionTargetObjectType.QuestCompletedDialog)
                    {
                        // Only the "Collect" button of the quest-completed dialog is addressable.
                        QuestCompletedDialogView questCompletedDialog = QuestCompletedDialogView.Instance;
                        if (questCompletedDialog != null)
                        {
                            if (tutorialPanelView != null)
                            {
                                string name = showDarkOverlayParam.TargetObject.Name;
                                if (name == "Collect")
                                {
                                    GameObject obj = questCompletedDialog.ButtonCollect.gameObject;
                                    tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, obj);
                                }
                                else
                                {
                                    GGLog.LogWarning("Invalid target button name!", LogMessageType.Tutorial);
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                            }
                        }
                        else
                        {
                            GGLog.LogWarning("Open QuestCompletedDialogView before " + action.Type, LogMessageType.Tutorial);
                        }

                        ActionFinished();
                        return true;
                    }
                    else if (showDarkOverlayParam.TargetObject.Type == NavigationActionTargetObjectType.ResourcesPanel)
                    {
                        // The resource panel element is chosen from the selected building's
                        // ResourceId, using the same two ids as the slot lookups.
                        ResourcesPanelView continueMenu = ResourcesPanelView.Instance;

                        if (continueMenu != null)
                        {
                            var baseManagementView = BaseManagementView.Instance;
                            // With no view, no selection, or an id outside the two handled values,
                            // nothing is spotlit, but the step still finishes.
                            if (baseManagementView != null && baseManagementView.SelectedBuilding != null)
                            {
                                if (baseManagementView.SelectedBuilding.ResourceId == 101000002)
                                {
                                    tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI,
                                        continueMenu.Fuel.gameObject,
                                        showDarkOverlayParam.InteractionSize);
                                }
                                else if (baseManagementView.SelectedBuilding.ResourceId == 101000003)
                                {
                                    tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI,
                                        continueMenu.Steel.gameObject,
                                        showDarkOverlayParam.InteractionSize);
                                }
                            }
                        }
                        ActionFinished();
                        return true;
                    }
                    else if (showDarkOverlayParam.TargetObject.Type == NavigationActionTargetObjectType.PlayerLevelUpDialog)
                    {
                        // "Collect" spotlights the collect button; "Dialog" spotlights the whole
                        // level-up dialog.
                        PlayerLevelUpDialogView playerLevelUpDialogView = PlayerLevelUpDialogView.Instance;
                        if (playerLevelUpDialogView != null)
                        {
                            if (tutorialPanelView != null)
                            {
                                string name = showDarkOverlayParam.TargetObject.Name;
                                if (name == "Collect")
                                {
                                    GameObject obj = playerLevelUpDialogView.CollectButton.gameObject;
                                    tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, obj);
                                }
                                else if (name == "Dialog")
                                {
                                    GameObject obj = playerLevelUpDialogView.gameObject;
                                    tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, obj);
                                }
                                else
                                {
                                    GGLog.LogWarning("Invalid target button name!", LogMessageType.Tutorial);
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                            }
                        }
                        else
                        {
                            GGLog.LogWarning("Open PlayerLevelUpDialogView before " + action.Type, LogMessageType.Tutorial);
                        }

                        ActionFinished();
                        return true;
                    }
                }

                // Reached for a null parameter, a null target, or an unlisted target type.
                return false;
            }

            #endregion

            // SetFlag passes its flags to the teachings service and finishes. With a wrong Params
            // type it falls through to the later checks.
            if (action.Type == NavigationActionType.SetFlag)
            {
                NavigationActionParam_SetFlag setFlagParams = action.Params as NavigationActionParam_SetFlag;
                if (setFlagParams != null)
                {
                    TeachingsService.SetFlags(setFlagParams.Flags);
                    ActionFinished();
                    return true;
                }
            }

            // Opens the context menu of the building standing in the given slot.
            if (action.Type == NavigationActionType.OpenContextMenu)
            {
                NavigationActionParam_OpenContextMenu openContextMenuParams = action.Params as NavigationActionParam_OpenContextMenu;
                if (openContextMenuParams != null)
                {
                    // GetBuildingUniqueIdBySlotId requires the slot to have a view with a
                    // BuildingView.
                    ServerEntityKey buildingId = GetBuildingUniqueIdBySlotId(openContextMenuParams.SlotId);
                    OpenContextMenuNavigationEventSignal.Dispatch(buildingId);
                    // The step finishes only once the context menu panel exists and reports
                    // IsInitialized, so later steps can address its buttons.
                    StartCoroutine(WaitUntilContextMenuIsInitialized(ActionFinished));
                    return true;
                }
            }

            #region Highlight
            // Highlight works only on base-management slots. When the target is another type or no
            // slot view is found, the method continues to the later checks and ends in
            // base.HandleAction.
            if (action.Type == NavigationActionType.Highlight)
            {
                NavigationActionParam_Highlight highlightParams = action.Params as NavigationActionParam_Highlight;
                if (highlightParams != null && highlightParams.TargetObject.Type == NavigationActionTargetObjectType.BaseManagementSlot)
                {
                    BuildingSlotView targetSlot;
                    if (highlightParams.TargetObject.Name == "EmptyUnitSlot")
                    {
                        targetSlot = BaseManagementView.Instance.GetSlotView(GetEmptySlotIdByType(SlotType.Unit));
                    }
                    else
                    {
                        targetSlot = BaseManagementView.Instance.GetSlotView(highlightParams.TargetObject.ID);
                    }

                    if (targetSlot != null)
                    {
                        // Turns on the slot's own highlight state before announcing the
                        // highlighted slot to listeners.
                        targetSlot.SetHighlightState(true);
                        SetSlotForHighlighNavigationEventSignal.Dispatch(highlightParams.TargetObject.ID);
                        ActionFinished();
                        return true;
                    }
                }
            }
            #endregion

            // ShowArrow dispatches on the target type. Main-menu (None) and quest-dialog targets
            // use the views' own arrow objects, while everything else uses
            // TutorialPanelView.ShowArrow with the configured Rotation.
            if (action.Type == NavigationActionType.ShowArrow)
            {
                NavigationActionParam_ShowArrow showArrowParams = action.Params as NavigationActionParam_ShowArrow;
                if (showArrowParams != null && showArrowParams.TargetObject != null)
                {

                    // The None type stands for main-menu buttons here; the panel toggles its own
                    // arrows instead of the tutorial overlay.
                    if (showArrowParams.TargetObject.Type == NavigationActionTargetObjectType.None)
                    {
                        MainMenuPanelView mainMenuPanel = MainMenuPanelView.Instance;
                        if (mainMenuPanel != null)
                        {
                            string name = showArrowParams.TargetObject.Name;
                            if (name == "QuestButton")
                            {
                                mainMenuPanel.ShowQuestButtonArrow();
                            }
                            else if (name== "MatchmakingButton")
                            {
                                // The matchmaking arrow is a plain game object switched on
                                // directly. HideArrow switches it off again.
                                mainMenuPanel.MatchmakingButtonArrow.SetActive(true);
                            }
                            else
                            {
                                GGLog.LogWarning("Invalid button name!", LogMessageType.Tutorial);
                            }
                        }
                        else
                        {
                            GGLog.LogWarning("Open MainMenuPanelView before " + action.Type, LogMessageType.Tutorial);
                        }

                        ActionFinished();
                        return true;
                    }
                    else if (showArrowParams.TargetObject.Type == NavigationActionTargetObjectType.BaseManagementQuestDialog)
                    {
                        // Uses the quest dialog's built-in arrow on its recommended quest. The
                        // step finishes whether or not the dialog is open.
                        QuestDialogView questsDialogView = QuestDialogView.Instance;
                        if(questsDialogView != null)
                        {
                            questsDialogView.ShowRecomendedQuestArror();
                        }
                        else
                        {
                            GGLog.LogWarning("Open MainMenuPanelView before " + action.Type, LogMessageType.Tutorial);
                        }

                        ActionFinished();
                        return true;
                    }
                    else
                    {
                        // Only MainUI targets can resolve here: None was handled above, and the
                        // helper returns null for every other type. All other types fall through
                        // to the branches below.
                        GameObject TargetObject = GetTargetGameObject(showArrowParams.TargetObject.Type, showArrowParams.TargetObject.Name);
                        if (TargetObject != null)
                        {
                            TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                            if (tutorialPanelView != null)
                            {
                                // Arrows on main-menu elements use the ObjectUI area type and the
                                // configured rotation, with no offset.
                                tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, TargetObject, showArrowParams.Rotation);
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                            }

                            ActionFinished();
                            return true;
                        }
                        else if (showArrowParams.TargetObject.Type == NavigationActionTargetObjectType.ArmyManagementDialog)
                        {
                            TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                            if (tutorialPanelView != null)
                            {
                                ArmyManagementDialogView armyManagementDialogView = ArmyManagementDialogView.Instance;
                                if (armyManagementDialogView != null)
                                {
                                    string name = showArrowParams.TargetObject.Name;
                                    if (name == "RepairButton")
                                    {
                                        List<UnitRepairInfoView> repairInfoViews = armyManagementDialogView.UnitRepairInfoViewsList;
                                        if (repairInfoViews.Count > 0)
                                        {
                                            GameObject obj = repairInfoViews[0].RepairButtonArea.gameObject;
                                            tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, obj, showArrowParams.Rotation);
                                        }
                                        else
                                        {
                                            GGLog.LogWarning("No units to repair!", LogMessageType.Tutorial);
                                        }
                                    }
                                    else if (name == "InstantFinishButton")
                                    {
                                        if (armyManagementDialogView.UnitRepairInfoViewsList.Count > 0)
                                        {
                                            GameObject obj = armyManagementDialogView.UnitRepairInfoViewsList[0].RepairButtonArea.gameObject;
                                            tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, obj, showArrowParams.Rotation);
                                        }
                                        else
                                        {
                                            GGLog.LogWarning("No units to repair!", LogMessageType.Tutorial);
                                        }
                                    }
                                    else if (name == "BackButton")
                                    {
                                        GameObject obj = armyManagementDialogView.ButtonBack.gameObject;
                                        // The back-button arrow gets an extra position offset of
                                        // (0.05, -0.05).
                                        tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, obj, showArrowParams.Rotation, new Vector3(0.05f, -0.05f));
                                    }
                                    else
                                    {
                                        GGLog.LogWarning("Target name is invalid!", LogMessageType.Tutorial);
                                    }
                                }
                                else
                                {
                                    GGLog.LogWarning("Open ArmyManagementDialogView before " + action.Type, LogMessageType.Tutorial);
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                            }

                            ActionFinished();
                            return true;
                        }
                        else if (showArrowParams.TargetObject.Type == NavigationActionTargetObjectType.BaseManagementSlot)
                        {
                            TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                            if (tutorialPanelView != null)
                            {
                                BuildingSlotView targetSlot;
                                if (showArrowParams.TargetObject.Name == "EmptyUnitSlot")
                                {
                                    targetSlot = BaseManagementView.Instance.GetSlotView(GetEmptySlotIdByType(SlotType.Unit));
                                }
                                else
                                {
                                    targetSlot = BaseManagementView.Instance.GetSlotView(showArrowParams.TargetObject.ID);
                                }

                                if (targetSlot != null)
                                {

                                    tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, targetSlot.gameObject, showArrowParams.Rotation);
                                }
                                else
                                {
                                    GGLog.LogWarning("Slot view with given id does not exist!", LogMessageType.Tutorial);
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                            }

                            ActionFinished();
                            return true;
                        }
                        else if (showArrowParams.TargetObject.Type == NavigationActionTargetObjectType.ConstructionBusyDialog)
                        {
                            TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                            if (tutorialPanelView != null)
                            {
                                ConstructionBusyDialogView busyDialogView = ConstructionBusyDialogView.Instance;
                                if (busyDialogView != null)
                                {
                                    string buttonName = showArrowParams.TargetObject.Name;

                                    if (buttonName == "ButtonInstantFinish")
                                    {
                                        GameObject obj = busyDialogView.InstantFinishButton.gameObject;
                                        tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, obj, showArrowParams.Rotation);
                                    }
                                    else
                                    {
                                        GGLog.LogWarning("Target name is invalid!", LogMessageType.Tutorial);
                                    }
                                }
                                else
                                {
                                    GGLog.LogWarning("Open ConstructionConfirmationDialogView before " + action.Type, LogMessageType.Tutorial);
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                            }

                            ActionFinished();
                            return true;
                        }
                        else if (showArrowParams.TargetObject.Type == NavigationActionTargetObjectType.ConstructionConfirmationDialog)
                        {
                            TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                            if (tutorialPanelView != null)
                            {
                                ConstructionConfirmationDialogView constructionConfirmationDialogView = ConstructionConfirmationDialogView.Instance;
                                if (constructionConfirmationDialogView != null)
                                {
                                    string buttonName = showArrowParams.TargetObject.Name;

                                    if (buttonName == "BuildButton")
                                    {
                                        GameObject obj = constructionConfirmationDialogView.BuildButton.gameObject;
                                        tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, obj, showArrowParams.Rotation,
                                            new Vector3(-0.2f,0.06f));
                                    }
                                    else if (buttonName == "ButtonInstantBuild")
                                    {
                                        GameObject obj = constructionConfirmationDialogView.InstantBuildButton.gameObject;
                                        tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, obj, showArrowParams.Rotation);

                                    }
                                    else
                                    {
                                        GGLog.LogWarning("Target name is invalid!", LogMessageType.Tutorial);
                                    }
                                }
                                else
                                {
                                    GGLog.LogWarning("Open ConstructionConfirmationDialogView before " + action.Type, LogMessageType.Tutorial);
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                            }

                            ActionFinished();
                            return true;
                        }
                        else if (showArrowParams.TargetObject.Type == NavigationActionTargetObjectType.ContextMenu)
                        {
                            TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                            if (tutorialPanelView != null)
                            {
                                ContextMenuPanelView contextMenu = ContextMenuPanelView.Instance;
                                if (contextMenu != null)
                                {
                                    string buttonName = showArrowParams.TargetObject.Name;

                                    if (buttonName == "InstantFinish")
                                    {
                                        ContextMenuButtonView instantFinishBtnView = contextMenu.GetButtonView(ContextMenuButtonType.FreeSkip);
                                        if (instantFinishBtnView != null)
                                        {
                                            tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI,
                                                instantFinishBtnView.gameObject, showArrowParams.Rotation);
                                        }
                                        else
                                        {
                                            GGLog.LogWarning("No context menu button found for free skip", LogMessageType.Tutorial);
                                        }
                                    }
                                    else if (buttonName == "Upgrade")
                                    {
                                        ContextMenuButtonView upgradeBtnView = contextMenu.GetButtonView(ContextMenuButtonType.Upgrade);
                                        if (upgradeBtnView != null)
                                        {
                                            tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI,
                                                upgradeBtnView.gameObject, showArrowParams.Rotation);
                                        }
                                        else
                                        {
                                            GGLog.LogWarning("No context menu button found for upgrade", LogMessageType.Tutorial);
                                        }
                                    }
                                    else
                                    {
                                        GGLog.LogWarning("Target name is invalid!", LogMessageType.Tutorial);
                                    }
                                }
                                else
                                {
                                    GGLog.LogWarning("Open ContextMenuPanelView before " + action.Type, LogMessageType.Tutorial);
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                            }

                            ActionFinished();
                            return true;
                        }
                        else if (showArrowParams.TargetObject.Type == NavigationActionTargetObjectType.QuestsDialog)
                        {
                            TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                            if (tutorialPanelView != null)
                            {
                                QuestDialogView questsDialogView = QuestDialogView.Instance;
                                if (questsDialogView != null)
                                {
                                    string name = showArrowParams.TargetObject.Name;
                                    if (name == "ShowMe")
                                    {
                                        QuestInfoView recommendedQuestInfo = questsDialogView.RecommendedQuestInfo;
                                        tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI,
                                            recommendedQuestInfo.ShowMeButtonHighlightArea, showArrowParams.Rotation);
                                    }
                                    else
                                    {
                                        GGLog.LogWarning("Target name is invalid!", LogMessageType.Tutorial);
                                    }
                                }
                                else
                                {
                                    GGLog.LogWarning("Open QuestsDialogView before " + action.Type, LogMessageType.Tutorial);
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                            }

                            ActionFinished();
                            return true;
                        }
                        else if (showArrowParams.TargetObject.Type == NavigationActionTargetObjectType.QuestCompletedDialog)
                        {
                            TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                            if (tutorialPanelView != null)
                            {
                                QuestCompletedDialogView questCompletedDialog = QuestCompletedDialogView.Instance;
                                if (questCompletedDialog != null)
                                {
                                    string name = showArrowParams.TargetObject.Name;
                                    if (name == "Collect")
                                    {
                                        // The Collect arrow is lifted by 0.04 on the y axis.
                                        tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, questCompletedDialog.ButtonCollect.gameObject,
                                            showArrowParams.Rotation, new Vector3(0, 0.04f));
                                    }
                                    else
                                    {
                                        GGLog.LogWarning("Target name is invalid!", LogMessageType.Tutorial);
                                    }
                                }
                                else
                                {
                                    GGLog.LogWarning("Open QuestCompletedDialogView before " + action.Type, LogMessageType.Tutorial);
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                            }

                            ActionFinished();
                            return true;
                        }
                        else if (showArrowParams.TargetObject.Type == NavigationActionTargetObjectType.PlayerLevelUpDialog)
                        {
                            // Only "Collect" is valid for the level-up dialog arrow.
                            TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                            if (tutorialPanelView != null)
                            {
                                PlayerLevelUpDialogView playerLevelUpDialogView = PlayerLevelUpDialogView.Instance;
                                if (playerLevelUpDialogView != null)
                                {
                                    string name = showArrowParams.TargetObject.Name;
                                    if (name == "Collect")
                                    {
                                        tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, playerLevelUpDialogView.CollectButton.gameObject,
                                            showArrowParams.Rotation);
                                    }
                                    else
                                    {
                                        GGLog.LogWarning("Target name is invalid!", LogMessageType.Tutorial);
                                    }
                                }
                                else
                                {
                                    GGLog.LogWarning("Open PlayerLevelUpDialogView before " + action.Type, LogMessageType.Tutorial);
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                            }

                            ActionFinished();
                            return true;
                        }
                        else if (showArrowParams.TargetObject.Type == NavigationActionTargetObjectType.BuildingSelectionDialog)
                        {
                            // Building arrows are located by the target's numeric ID in the
                            // selection dialog.
                            TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                            if (tutorialPanelView != null)
                            {
                                BuildingSelectionDialogView buildingSelectionDialogView = BuildingSelectionDialogView.Instance;
                                if (buildingSelectionDialogView != null)
                                {
                                    BuildingInfoView buildingView = buildingSelectionDialogView.GetBuildingInfo(showArrowParams.TargetObject.ID);

                                    if (buildingView != null)
                                    {
                                        tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, buildingView.gameObject,
                                            showArrowParams.Rotation);
                                    }
                                    else
                                    {
                                        GGLog.LogWarning("Target name is invalid!", LogMessageType.Tutorial);
                                    }

                                }
                                else
                                {
                                    GGLog.LogWarning("Open BuildingSelectionDialogView before " + action.Type, LogMessageType.Tutorial);
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                            }

                            ActionFinished();
                            return true;
                        }
                    }
                }
            }

            // HideArrow handles only the None target type, which undoes the main-menu arrows shown
            // by ShowArrow. Other types fall through to the later checks.
            if (action.Type == NavigationActionType.HideArrow)
            {
                NavigationActionParam_HideArrow hideArrowParams = action.Params as NavigationActionParam_HideArrow;
                if (hideArrowParams != null && hideArrowParams.TargetObject != null)
                {
                    if (hideArrowParams.TargetObject.Type == NavigationActionTargetObjectType.None)
                    {
                        MainMenuPanelView mainMenuPanel = MainMenuPanelView.Instance;

                        if (mainMenuPanel != null)
                        {
                            string name = hideArrowParams.TargetObject.Name;
                            if (name == "QuestButton")
                            {
                                mainMenuPanel.HideQuestButtonArrow();
                            }
                            else if (name == "MatchmakingButton")
                            {
                                mainMenuPanel.MatchmakingButtonArrow.SetActive(false);
                            }
                            else
                            {
                                GGLog.LogWarning("Invalid target name!", LogMessageType.Tutorial);
                            }
                        }

                        // Finishes even when the main menu panel is absent; in that case no
                        // warning is logged.
                        ActionFinished();
                        return true;
                    }
                }
            }

            #region WaitForUserInteraction

            // Each branch matches both the target type and the expected interaction type. The step
            // finishes from the simulated interaction's callback or from a signal listener, and
            // every failure path finishes at once. A type pair that matches no branch falls
            // through to the later checks.
            if (action.Type == NavigationActionType.WaitForUserInteraction)
            {
                NavigationActionParam_WaitForUserInteraction waitForUserInteractionParam = action.Params as NavigationActionParam_WaitForUserInteraction;
                if (waitForUserInteractionParam != null && waitForUserInteractionParam.TargetObject != null)
                {
                    if (waitForUserInteractionParam.TargetObject.Type == NavigationActionTargetObjectType.MainUI &&
                        waitForUserInteractionParam.UserInteractionType == NavigationUserInteractionType.TapButton)
                    {
                        MainMenuPanelView mainMenuPanel = MainMenuPanelView.Instance;
                        if (mainMenuPanel != null)
                        {
                            TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                            if (tutorialPanelView != null)
                            {
                                string name = waitForUserInteractionParam.TargetObject.Name;
                                if (name == "ArmyManagement")
                                {
                                    // SimulateUserInteraction receives the object to tap and a
                                    // completion callback. Opening the army dialog is dispatched
                                    // before ActionFinished, so the next step runs after the open
                                    // request.
                                    tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, mainMenuPanel.ArmyManagementButton.gameObject,
                                    () =>
                                    {
                                        OpenArmyManagementDialogSignal.Dispatch();
                                        ActionFinished();
                                    });
                                }
                                else if (name == "QuestButton")
                                {
                                    // Same pattern as the army button, but for opening the quest
                                    // dialog.
                                    tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, mainMenuPanel.Quests,
                                    () =>
                                    {
                                        OpenQuestDialogSignal.Dispatch();
                                        ActionFinished();
                                    });
                                }
                                else
                                {
                                    GGLog.LogWarning("Invalid button name!", LogMessageType.Tutorial);
                                    ActionFinished();
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                                ActionFinished();
                            }
                        }
                        else
                        {
                            GGLog.LogWarning("Open MainMenuPanelView before " + action.Type, LogMessageType.Tutorial);
                            ActionFinished();
                        }

                        return true;
                    }
                    else if (waitForUserInteractionParam.TargetObject.Type == NavigationActionTargetObjectType.ArmyManagementDialog &&
                        waitForUserInteractionParam.UserInteractionType == NavigationUserInteractionType.TapButton)
                    {
                        ArmyManagementDialogView armyManagementDialogView = ArmyManagementDialogView.Instance;
                        if (armyManagementDialogView != null)
                        {

                            TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                            if (tutorialPanelView != null)
                            {
                                string name = waitForUserInteractionParam.TargetObject.Name;
                                if (name == "RepairButton")
                                {
                                    // Only the first repair entry is used as the tap target.
                                    List<UnitRepairInfoView> repairInfoViews = armyManagementDialogView.UnitRepairInfoViewsList;
                                    if (repairInfoViews.Count > 0)
                                    {
                                        // The confirm listener is added before the tap is
                                        // simulated, so a fast response is not missed. The step
                                        // finishes from OnRepairUnitConfirm, not from
                                        // RepairButtonCallback.
                                        StartRepairUnitConfirmSignal.AddListener(OnRepairUnitConfirm);
                                        tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, repairInfoViews[0].ButtonRepair.gameObject,
                                        RepairButtonCallback);
                                    }
                                    else
                                    {
                                        GGLog.LogWarning("No units to repair!", LogMessageType.Tutorial);
                                        ActionFinished();
                                    }
                                }
                                else if (name == "InstantFinishButton")
                                {
                                    // The instant-finish path runs only if the first entry's
                                    // InstantFinishButton is currently active. Otherwise the step
                                    // finishes at once with no warning.
                                    if (armyManagementDialogView.UnitRepairInfoViewsList.Count > 0 &&
                                        armyManagementDialogView.UnitRepairInfoViewsList[0].InstantFinishButton.gameObject.activeSelf)
                                    {
                                        // OnUnitRepaired ends this step. InstantRepairCallback
                                        // marks the tap as the tutorial's own before triggering
                                        // the instant finish.
                                        FinishRepairUnitConfirmSignal.AddListener(OnUnitRepaired);
                                        tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, armyManagementDialogView.UnitRepairInfoViewsList[0].ButtonRepair.gameObject,
                                        InstantRepairCallback);
                                    }
                                    else
                                    {
                                        ActionFinished();
                                    }
                                }
                                else if (name == "BackButton")
                                {
                                    // Passes an empty Rect for the interaction size and a (0.06,
                                    // -0.06) offset. The callback clicks back and finishes.
                                    tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, armyManagementDialogView.ButtonBack.gameObject,
                                        () =>
                                        {
                                            BackButtonCallback();
                                        }, new Rect(), new Vector3(0.06f, -0.06f));
                                }
                                else
                                {
                                    GGLog.LogWarning("Target name is invalid!", LogMessageType.Tutorial);
                                    ActionFinished();
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                                ActionFinished();
                            }
                        }
                        else
                        {
                            GGLog.LogWarning("Open MainMenuPanelView before " + action.Type, LogMessageType.Tutorial);
                            ActionFinished();
                        }

                        return true;
                    }
                    else if (waitForUserInteractionParam.TargetObject.Type == NavigationActionTargetObjectType.BaseManagementSlot &&
                        waitForUserInteractionParam.UserInteractionType == NavigationUserInteractionType.SelectSlot)
                    {
                        TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                        if (tutorialPanelView != null)
                        {
                            BuildingSlotView slotView;
                            if (waitForUserInteractionParam.TargetObject.Name == "EmptyUnitSlot")
                            {
                                slotView = BaseManagementView.Instance.GetSlotView(GetEmptySlotIdByType(SlotType.Unit));
                            }
                            else
                            {
                                slotView = BaseManagementView.Instance.GetSlotView(waitForUserInteractionParam.TargetObject.ID);
                            }

                            if (slotView != null)
                            {
                                // The callback captures the resolved slotView, so the selection
                                // dialog opens for that slot's real SlotID even when it was found
                                // through "EmptyUnitSlot".
                                tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, slotView.gameObject,
                                () =>
                                {
                                    SlotSelectedCallback(slotView.SlotID);
                                }, 
                                waitForUserInteractionParam.InteractionSize);
                            }
                            else
                            {
                                GGLog.LogWarning("Slot view with given id does not exist!", LogMessageType.Tutorial);
                                ActionFinished();
                            }
                        }
                        else
                        {
                            GGLog.LogWarning("Open MainMenuPanelView before " + action.Type, LogMessageType.Tutorial);
                            ActionFinished();
                        }

                        return true;
                    }
                    else if (waitForUserInteractionParam.TargetObject.Type == NavigationActionTargetObjectType.BuildingSelectionDialog &&
                        waitForUserInteractionParam.UserInteractionType == NavigationUserInteractionType.TapButton)
                    {
                        BuildingSelectionDialogView buildingSelectionDialogView = BuildingSelectionDialogView.Instance;
                        if (buildingSelectionDialogView != null)
                        {
                            TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                            if (tutorialPanelView != null)
                            {
                                BuildingInfoView buildingView = buildingSelectionDialogView.GetBuildingInfo(waitForUserInteractionParam.TargetObject.ID);

                                if (buildingView != null)
                                {
                                    // After the simulated tap, the entry's Button is clicked if it
                                    // has one, and the step finishes either way.
                                    tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, buildingView.gameObject,
                                    () =>
                                    {
                                        Button button = buildingView.GetComponent<Button>();
                                        if (button != null)
                                        {
                                            button.onClick.Invoke();
                                        }

                                        ActionFinished();
                                    });
                                }
                                else
                                {
                                    GGLog.LogWarning("No buildings to build!", LogMessageType.Tutorial);
                                    ActionFinished();
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                                ActionFinished();
                            }
                        }
                        else
                        {
                            GGLog.LogWarning("Open BuildingSelectionDialogView before " + action.Type, LogMessageType.Tutorial);
                            ActionFinished();
                        }

                        return true;
                    }
                    else if (waitForUserInteractionParam.TargetObject.Type == NavigationActionTargetObjectType.ConstructionBusyDialog &&
                        waitForUserInteractionParam.UserInteractionType == NavigationUserInteractionType.TapButton)
                    {
                        ConstructionBusyDialogView constructionBusyDialogView = ConstructionBusyDialogView.Instance;
                        if (constructionBusyDialogView != null)
                        {
                            TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                            if (tutorialPanelView != null)
                            {
                                string buttonName = waitForUserInteractionParam.TargetObject.Name;

                                if (buttonName == "ButtonInstantFinish")
                                {
                                    // InstantCompleteCallback clicks the busy dialog's
                                    // instant-finish button and finishes immediately, without
                                    // waiting for a server answer.
                                    tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, constructionBusyDialogView.InstantFinishButton.gameObject,
                                    InstantCompleteCallback);
                                }
                                else
                                {
                                    GGLog.LogWarning("Invalid button name!", LogMessageType.Tutorial);
                                    ActionFinished();
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                                ActionFinished();
                            }
                        }
                        else
                        {
                            GGLog.LogWarning("Open ConstructionBusyDialogView before " + action.Type, LogMessageType.Tutorial);
                            ActionFinished();
                        }

                        return true;
                    }
                    else if (waitForUserInteractionParam.TargetObject.Type == NavigationActionTargetObjectType.ConstructionConfirmationDialog &&
                        waitForUserInteractionParam.UserInteractionType == NavigationUserInteractionType.TapButton)
                    {
                        ConstructionConfirmationDialogView constructionConfirmationDialogView = ConstructionConfirmationDialogView.Instance;
                        if (constructionConfirmationDialogView != null)
                        {
                            TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                            if (tutorialPanelView != null)
                            {
                                string buttonName = waitForUserInteractionParam.TargetObject.Name;

                                // Plain building: the step ends when OnStartBuildingConstruction
                                // sees Success.
                                if (buttonName == "BuildButton")
                                {
                                    StartBuildingConstructionConfirmSignal.AddListener(OnStartBuildingConstruction);
                                    tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, constructionConfirmationDialogView.BuildButton.gameObject,
                                    BuildBuildingCallback);
                                }
                                else if (buttonName == "ButtonInstantBuild")
                                {
                                    // Instant building shares the construction-start signal but
                                    // has its own handler, which also accepts
                                    // HasOngoingConstruction as an end.
                                    StartBuildingConstructionConfirmSignal.AddListener(OnStartInstantBuildingConstruction);
                                    tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, constructionConfirmationDialogView.InstantBuildButton.gameObject,
                                    InstantBuildBuildingCallback);
                                }
                                else if (buttonName == "BuildButton_Upgrade")
                                {
                                    // The upgrade path taps the same BuildButton through
                                    // BuildBuildingCallback but waits on the upgrade confirmation
                                    // instead of the construction one.
                                    StartBuildingUpgradeConfirmSignal.AddListener(OnStartBuildingUpgrade);
                                    tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, constructionConfirmationDialogView.BuildButton.gameObject,
                                        BuildBuildingCallback);
                                }
                                else
                                {
                                    GGLog.LogWarning("Invalid button name!", LogMessageType.Tutorial);
                                    ActionFinished();
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                                ActionFinished();
                            }
                        }
                        else
                        {
                            GGLog.LogWarning("Open ConstructionConfirmationDialogView before " + action.Type, LogMessageType.Tutorial);
                            ActionFinished();
                        }
                        return true;
                    }
                    else if (waitForUserInteractionParam.TargetObject.Type == NavigationActionTargetObjectType.ContextMenu &&
                        waitForUserInteractionParam.UserInteractionType == NavigationUserInteractionType.TapButton)
                    {
                        ContextMenuPanelView contextMenu = ContextMenuPanelView.Instance;
                        if (contextMenu != null)
                        {
                            TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                            if (tutorialPanelView != null)
                            {

                                string buttonName = waitForUserInteractionParam.TargetObject.Name;

                                if (buttonName == "InstantFinish")
                                {
                                    ContextMenuButtonView instantFinishBtnView = contextMenu.GetButtonView(ContextMenuButtonType.FreeSkip);
                                    // The step requires the FreeSkip view to report
                                    // isFreeSkipButton; otherwise it logs and finishes.
                                    if (instantFinishBtnView != null && instantFinishBtnView.isFreeSkipButton)
                                    {
                                        // OnFinishBuildingConstruction ends the step; the tap
                                        // callback only marks the tap, clicks the button and sets
                                        // serverWillSendBuildingUpgradedInfo.
                                        FinishBuildingConstructionConfirmSignal.AddListener(OnFinishBuildingConstruction);
                                        tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, instantFinishBtnView.MenuButton.gameObject,
                                        BuildingConstructionInstantFinishCallback);
                                    }
                                    else
                                    {
                                        GGLog.LogWarning("No context menu button found for free skip", LogMessageType.Tutorial);
                                        ActionFinished();
                                    }

                                }
                                else if (buttonName == "Upgrade")
                                {
                                    ContextMenuButtonView upgradeBtnView = contextMenu.GetButtonView(ContextMenuButtonType.Upgrade);
                                    if (upgradeBtnView != null)
                                    {
                                        // The upgrade tap finishes from its callback right after
                                        // clicking, with no server confirmation awaited.
                                        tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, upgradeBtnView.MenuButton.gameObject,
                                        UpgradeBuildingCallback);
                                    }
                                    else
                                    {
                                        GGLog.LogWarning("No context menu button found for upgrade", LogMessageType.Tutorial);
                                        ActionFinished();
                                    }

                                }
                                else
                                {
                                    GGLog.LogWarning("Invalid button name!", LogMessageType.Tutorial);
                                    ActionFinished();
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                                ActionFinished();
                            }
                        }
                        else
                        {
                            GGLog.LogWarning("Open ContextMenuPanelView before " + action.Type, LogMessageType.Tutorial);
                            ActionFinished();
                        }

                        return true;
                    }
                    else if (waitForUserInteractionParam.TargetObject.Type == NavigationActionTargetObjectType.QuestsDialog &&
                        waitForUserInteractionParam.UserInteractionType == NavigationUserInteractionType.TapButton)
                    {
                        QuestDialogView questsDialogView = QuestDialogView.Instance;
                        if (questsDialogView != null)
                        {
                            TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                            if (tutorialPanelView != null)
                            {
                                string name = waitForUserInteractionParam.TargetObject.Name;
                                if (name == "ShowMe")
                                {
                                    QuestInfoView recommendedQuestInfo = questsDialogView.RecommendedQuestInfo;
                                    // ShowMeButtonCallback only finishes the step; no click is
                                    // forwarded to the quest entry.
                                    tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, recommendedQuestInfo.ShowMeButtonHighlightArea,
                                        ShowMeButtonCallback);
                                }
                                else
                                {
                                    GGLog.LogWarning("Invalid target button name!", LogMessageType.Tutorial);
                                    ActionFinished();
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                                ActionFinished();
                            }
                        }
                        else
                        {
                            GGLog.LogWarning("Open QuestDialogView before " + action.Type, LogMessageType.Tutorial);
                            ActionFinished();
                        }

                        return true;
                    }
                    else if (waitForUserInteractionParam.TargetObject.Type == NavigationActionTargetObjectType.QuestCompletedDialog &&
                       waitForUserInteractionParam.UserInteractionType == NavigationUserInteractionType.TapButton)
                    {
                        QuestCompletedDialogView questCompletedDialog = QuestCompletedDialogView.Instance;
                        if (questCompletedDialog != null)
                        {
                            TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                            if (tutorialPanelView != null)
                            {
                                string name = waitForUserInteractionParam.TargetObject.Name;
                                if (name == "Collect")
                                {
                                    // Listener first, then the tap with a (0, 0.04) offset.
                                    // OnCollectQuestReward finishes on Success and repeats the tap
                                    // on Timeout.
                                    CollectQuestRewardsConfirmSignal.AddListener(OnCollectQuestReward);
                                    tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, questCompletedDialog.ButtonCollect.gameObject,
                                        QuestCompletedCollectButtonCallback, new Rect(), new Vector3(0, 0.04f));
                                }
                                else
                                {
                                    GGLog.LogWarning("Invalid target button name!", LogMessageType.Tutorial);
                                    ActionFinished();
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                                ActionFinished();
                            }
                        }
                        else
                        {
                            GGLog.LogWarning("Open QuestCompletedDialogView before " + action.Type, LogMessageType.Tutorial);
                            ActionFinished();
                        }

                        return true;
                    }
                    else if (waitForUserInteractionParam.TargetObject.Type == NavigationActionTargetObjectType.PlayerLevelUpDialog &&
                       waitForUserInteractionParam.UserInteractionType == NavigationUserInteractionType.TapButton)
                    {
                        PlayerLevelUpDialogView playerLevelUpDialogView = PlayerLevelUpDialogView.Instance;
                        if (playerLevelUpDialogView != null)
                        {
                            TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                            if (tutorialPanelView != null)
                            {
                                string name = waitForUserInteractionParam.TargetObject.Name;
                                if (name == "Collect")
                                {
                                    // The level-up collect callback clicks and finishes in one go,
                                    // with no signal listener.
                                    tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, playerLevelUpDialogView.CollectButton.gameObject,
                                        PlayerLevelUpCollectButtonCallback);
                                }
                                else
                                {
                                    GGLog.LogWarning("Invalid target button name!", LogMessageType.Tutorial);
                                    ActionFinished();
                                }
                            }
                            else
                            {
                                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                                ActionFinished();
                            }
                        }
                        else
                        {
                            GGLog.LogWarning("Open PlayerLevelUpDialogView before " + action.Type, LogMessageType.Tutorial);
                            ActionFinished();
                        }

                        return true;
                    }
                    else if (waitForUserInteractionParam.TargetObject.Type == NavigationActionTargetObjectType.None &&
                        waitForUserInteractionParam.UserInteractionType == NavigationUserInteractionType.TapButton)
                    {
                        // For the None type the helper resolves main-menu buttons by name.
                        GameObject obj = GetTargetGameObject(waitForUserInteractionParam.TargetObject.Type, waitForUserInteractionParam.TargetObject.Name);
                        if (obj != null)
                        {
                            // This branch does not simulate a tap; it waits for the real button's
                            // next click.
                            Button button = obj.GetComponent<Button>();
                            if (button != null)
                            {
                                // Declared as null first so the lambda can refer to itself and
                                // remove itself. The listener therefore fires once, finishes the
                                // step, and leaves the button as it was.
                                UnityAction listener = null;
                                listener = () => { button.onClick.RemoveListener(listener); ActionFinished(); };
                                button.onClick.AddListener(listener);
                            }
                            else
                            {
                                GGLog.LogWarning("Target game object has no button script.", LogMessageType.Tutorial);
                                ActionFinished();
                            }
                        }
                        else
                        {
                            GGLog.LogWarning("No target game object found for type " + waitForUserInteractionParam.TargetObject.Type
                                + " with name " + waitForUserInteractionParam.TargetObject.Name, LogMessageType.Tutorial);
                            ActionFinished();
                        }

                        return true;
                    }
                }
            }

            #endregion

            // Only "ArmyManagementDialog" is supported. The open signal is sent only when no
            // instance exists, and the step finishes without waiting for the dialog to appear.
            if (action.Type == NavigationActionType.OpenDialog)
            {
                NavigationActionParam_OpenDialog openDialogParams = action.Params as NavigationActionParam_OpenDialog;
                if (openDialogParams != null)
                {
                    if (openDialogParams.DialogName == "ArmyManagementDialog")
                    {
                        if (ArmyManagementDialogView.Instance == null)
                        {
                            OpenArmyManagementDialogSignal.Dispatch();
                        }
                        ActionFinished();
                        return true;
                    }
                }
            }

            // Waits for a named game event. Most branches finish through a delayed Invoke or a
            // signal listener. An unmatched event type or a wrong Params type returns false.
            if (action.Type == NavigationActionType.WaitForGameEvent)
            {
                NavigationActionParam_WaitForGameEvent waitForGameEventParam = action.Params as NavigationActionParam_WaitForGameEvent;

                if (waitForGameEventParam != null)
                {
                    if (waitForGameEventParam.GameEventType == NavigationGameEventType.BuildingSelectionDialogShown)
                    {
                        // Invoke finds ActionFinished by name on this component and calls it after
                        // 0.5 seconds. Renaming that method would break these string-based calls
                        // only at runtime.
                        Invoke("ActionFinished", 0.5f);
                        return true;
                    }
                    else if (waitForGameEventParam.GameEventType == NavigationGameEventType.QuestDialogShown)
                    {
                        // Asks for a quest-completion check unless the free-skip click already set
                        // serverWillSendBuildingUpgradedInfo.
                        if (!serverWillSendBuildingUpgradedInfo)
                        {
                            CheckCompletedQuestLogQuestsSignal.Dispatch(); // To ensure the quest gets completed.
                        }

                        // If the quest-completed dialog is already current, the step ends after
                        // 0.5 s. Otherwise OnOpenDialog waits for that dialog to open.
                        if (DialogService.CurrentDialog != null && DialogService.CurrentDialog.Id.AssetId == "QuestCompletedDialog")
                        {
                            Invoke("ActionFinished", 0.5f);
                        }
                        else
                        {
                            OpenDialogSignal.AddListener(OnOpenDialog);
                        }
                        return true;
                    }
                    else if (waitForGameEventParam.GameEventType == NavigationGameEventType.PlayerLevelUpDialogShown)
                    {
                        // The listener is attached before the check is dispatched, so a level-up
                        // event raised during the dispatch is still caught.
                        PlayerLevelUpEventSignal.AddListener(OnPlayerLevelUp);
                        if (!serverWillSendEntityUpdates)
                        {
                            CheckPlayerLevelUpSignal.Dispatch(); // To ensure level-ups will be considered.
                        }
                        return true;
                    }
                    else if(waitForGameEventParam.GameEventType == NavigationGameEventType.NoDialogLeftOpen)
                    {
                        // If any dialog is in history or queued, completion waits for
                        // AllDialogClosedSignal; otherwise the step finishes now.
                        if (DialogService.HasDialogsInHistory || DialogService.HasDialogsInQueue)
                        {
                            AllDialogClosedSignal.AddListener(OnAllDialogClosed);
                        }
                        else
                        {
                            ActionFinished();
                        }
                        return true;
                    }
                }
                return false;
            }

            if (action.Type == NavigationActionType.CloseContextMenu)
            {
                // Closes the menu by simulating a tap on its center, which requires the context
                // menu instance to exist.
                ContextMenuPanelView.Instance.OnTapOnCenterOfContextMenu();
                ActionFinished();
                return true;
            }

            // Every action type not consumed above is delegated to the base handler.
            return base.HandleAction(action);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// WaitUntil re-evaluates the predicate every frame. The callback runs on the first frame
        /// on which the panel exists and is initialized.
        /// </summary>
        private IEnumerator WaitUntilContextMenuIsInitialized(Action action)
        {
            yield return new WaitUntil(delegate { return ContextMenuPanelView.Instance != null && ContextMenuPanelView.Instance.IsInitialized; });

            action();
        }

        /// <summary>
        /// Maps a target type and name to a main-menu button object. Only None and MainUI are
        /// resolved; any other type, an unknown name, or a missing panel returns null, and only the
        /// missing panel logs a warning.
        /// </summary>
        private GameObject GetTargetGameObject(NavigationActionTargetObjectType targetType, string targetName)
        {
            switch (targetType)
            {
                case NavigationActionTargetObjectType.None:
                case NavigationActionTargetObjectType.MainUI:
                    {
                        MainMenuPanelView mainMenuPanel = MainMenuPanelView.Instance;
                        if (mainMenuPanel != null)
                        {
                            switch (targetName)
                            {
                                case "MatchmakingButton":
                                    return mainMenuPanel.MatchmakingButton.gameObject;
                                case "ArmyManagement":
                                    return mainMenuPanel.ArmyManagementButton.gameObject;
                                case "QuestButton":
                                    return mainMenuPanel.QuestButton.gameObject;
                                default: break;
                            }
                        }
                        else
                        {
                            GGLog.LogWarning("Open MainMenuPanelView before targeting a UI element " + targetName + " from it.", LogMessageType.Tutorial);
                        }
                        break;
                    }
            }

            return null;
        }

        #endregion

        #region Callbacks

        /// <summary>
        /// Marks the tap as the tutorial's own, then triggers instant finish for the first repair
        /// entry's unit. ActionFinished is left to OnUnitRepaired.
        /// </summary>
        private void InstantRepairCallback()
        {
            InstantRepairWasPushed = true;
            ArmyManagementDialogView armyManagementDialogView = ArmyManagementDialogView.Instance;
            armyManagementDialogView.OnInstantFinish(armyManagementDialogView.UnitRepairInfoViewsList[0].UnitId);
        }

        /// <summary>
        /// Clicks the confirmation dialog's BuildButton. Completion comes from whichever confirm
        /// listener the step registered, build or upgrade.
        /// </summary>
        private void BuildBuildingCallback()
        {
            ConstructionConfirmationDialogView constructionConfirmationDialogView = ConstructionConfirmationDialogView.Instance;
            constructionConfirmationDialogView.BuildButton.onClick.Invoke();
        }

        /// <summary>
        /// Calls the instant-build button's own OnClick method rather than a UnityEvent. Completion
        /// comes from OnStartInstantBuildingConstruction.
        /// </summary>
        private void InstantBuildBuildingCallback()
        {
            ConstructionConfirmationDialogView constructionConfirmationDialogView = ConstructionConfirmationDialogView.Instance;
            constructionConfirmationDialogView.InstantBuildButton.OnClick();
        }

        /// <summary>
        /// Clicks Collect if the button is present. OnCollectQuestReward ends the step and reuses
        /// this callback after a timeout.
        /// </summary>
        private void QuestCompletedCollectButtonCallback()
        {
            QuestCompletedDialogView questCompletedDialog = QuestCompletedDialogView.Instance;
            Button button = questCompletedDialog.ButtonCollect;
            if (button != null)
            {
                questCompletedDialog.ButtonCollect.onClick.Invoke();
            }
        }

        /// <summary>
        /// Finishes only when the collect button exists; with a null button the step stays open.
        /// </summary>
        private void PlayerLevelUpCollectButtonCallback()
        {
            PlayerLevelUpDialogView playerLevelUpDialogView = PlayerLevelUpDialogView.Instance;
            Button button = playerLevelUpDialogView.CollectButton;
            if (button != null)
            {
                playerLevelUpDialogView.CollectButton.onClick.Invoke();
                ActionFinished();
            }
        }

        /// <summary>
        /// The flag is set before the click, so it is already true whenever
        /// OnFinishBuildingConstruction runs. serverWillSendBuildingUpgradedInfo is set only if the
        /// FreeSkip button was found.
        /// </summary>
        private void BuildingConstructionInstantFinishCallback()
        {
            BuildingConstructionInstantFinishedWasPushed = true;
            ContextMenuPanelView contextMenu = ContextMenuPanelView.Instance;
            ContextMenuButtonView instantFinishBtnView = contextMenu.GetButtonView(ContextMenuButtonType.FreeSkip);
            if (instantFinishBtnView != null)
            {
                instantFinishBtnView.MenuButton.onClick.Invoke();
                serverWillSendBuildingUpgradedInfo = true;
            }
        }

        /// <summary>
        /// The ShowMe tap needs no follow-up action beyond ending the step.
        /// </summary>
        private void ShowMeButtonCallback()
        {
            ActionFinished();
        }

        /// <summary>
        /// Clicks the Upgrade context-menu button if present and finishes in every case.
        /// </summary>
        private void UpgradeBuildingCallback()
        {
            ContextMenuPanelView contextMenu = ContextMenuPanelView.Instance;
            ContextMenuButtonView instantFinishBtnView = contextMenu.GetButtonView(ContextMenuButtonType.Upgrade);
            if (instantFinishBtnView != null)
            {
                instantFinishBtnView.MenuButton.onClick.Invoke();
            }
            ActionFinished();
        }

        /// <summary>
        /// Clicks instant finish on the busy dialog and finishes without waiting for the server.
        /// </summary>
        private void InstantCompleteCallback()
        {
            ConstructionBusyDialogView busyDialogView = ConstructionBusyDialogView.Instance;
            busyDialogView.InstantFinishButton.OnClick();
            ActionFinished();
        }

        /// <summary>
        /// Opens the building selection dialog for the tapped slot, then finishes.
        /// </summary>
        private void SlotSelectedCallback(int slotId)
        {
            OpenBuildingSelectionDialogSignal.Dispatch(slotId);
            ActionFinished();
        }

        /// <summary>
        /// Clicks the army dialog's back button, then finishes.
        /// </summary>
        private void BackButtonCallback()
        {
            ArmyManagementDialogView armyManagementDialogView = ArmyManagementDialogView.Instance;
            armyManagementDialogView.ButtonBack.onClick.Invoke();
            ActionFinished();
        }

        /// <summary>
        /// Clicks repair on the first entry. The listener added before the tap ends the step.
        /// </summary>
        private void RepairButtonCallback()
        {
            ArmyManagementDialogView armyManagementDialogView = ArmyManagementDialogView.Instance;
            armyManagementDialogView.UnitRepairInfoViewsList[0].ButtonRepair.onClick.Invoke();
        }

        #endregion

        #region Signal listener callbacks

        /// <summary>
        /// Fires each time the dialog service reports all dialogs closed. If the service is still
        /// empty, a second check is scheduled 1 second later, so a dialog that opens within that
        /// second keeps the step waiting.
        /// </summary>
        private void OnAllDialogClosed()
        {
            if (!DialogService.HasDialogsInHistory && !DialogService.HasDialogsInQueue)
            {
                Invoke("RemoveClosedDialogSignal", 1);
            }
        }

        /// <summary>
        /// Finishes the step only if the service is still free of dialogs after the delay;
        /// otherwise the listener stays for the next close event.
        /// </summary>
        private void RemoveClosedDialogSignal()
        {
            if (!DialogService.HasDialogsInHistory && !DialogService.HasDialogsInQueue)
            {
                AllDialogClosedSignal.RemoveListener(OnAllDialogClosed);
                ActionFinished();
            }
        }

        /// <summary>
        /// Any level-up event ends the wait; its contents are not examined. The 0.5 s delay gives
        /// the level-up dialog time before the next step runs.
        /// </summary>
        private void OnPlayerLevelUp(List<PlayerLevelUpEventVO> obj)
        {
            PlayerLevelUpEventSignal.RemoveListener(OnPlayerLevelUp);
            Invoke("ActionFinished", 0.5f);
        }

        /// <summary>
        /// On Timeout the collect tap is simulated again and the listener stays attached for the
        /// retried request. On Success the listener is removed, the step finishes, and
        /// serverWillSendEntityUpdates is set for the later level-up wait. Other statuses change
        /// nothing.
        /// </summary>
        private void OnCollectQuestReward(CollectQuestRewardsConfirmVO vo, CommandStatusEnum requestStatus)
        {
            if (requestStatus == CommandStatusEnum.Timeout)
            {
                QuestCompletedDialogView questCompletedDialog = QuestCompletedDialogView.Instance;
                TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, questCompletedDialog.ButtonCollect.gameObject,
                QuestCompletedCollectButtonCallback);
                return;
            }
            switch (requestStatus)
            {
                case CommandStatusEnum.Success:
                    CollectQuestRewardsConfirmSignal.RemoveListener(OnCollectQuestReward);
                    ActionFinished();
                    serverWillSendEntityUpdates = true;
                    break;
            }
        }

        /// <summary>
        /// Ignores other dialogs; only the quest-completed dialog ends the wait, 0.5 s after it
        /// opens.
        /// </summary>
        private void OnOpenDialog(OpenDialogVO vo, DialogPriority prio)
        {
            if (vo.Id.AssetId == "QuestCompletedDialog")
            {
                OpenDialogSignal.RemoveListener(OnOpenDialog);
                Invoke("ActionFinished", 0.5f);
            }
        }

        /// <summary>
        /// Success ends the step. UnknownError repeats the BuildButton tap with the listener still
        /// attached. Any other status leaves the step waiting.
        /// </summary>
        private void OnStartBuildingUpgrade(StartBuildingUpgradeConfirmVO confirmVo, CommandStatusEnum status)
        {
            if (status == CommandStatusEnum.Success)
            {
                StartBuildingUpgradeConfirmSignal.RemoveListener(OnStartBuildingUpgrade);
                ActionFinished();
            }
            else if (status == CommandStatusEnum.UnknownError)
            {
                TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                ConstructionConfirmationDialogView constructionConfirmationDialogView = ConstructionConfirmationDialogView.Instance;
                tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, constructionConfirmationDialogView.BuildButton.gameObject,
                    BuildBuildingCallback);
            }
        }

        /// <summary>
        /// The flag is cleared before the status is examined, so a timeout retry starts from false.
        /// The retry's callback sets it again before its click.
        /// </summary>
        private void OnFinishBuildingConstruction(ServerCommandStatus status, FinishBuildingConstructionConfirmVO confirmVO)
        {
            if (!BuildingConstructionInstantFinishedWasPushed)
            {
                //Dispatch an action not executed to restore the quest counter function
                NavigationStepWasSkippedSignal.Dispatch();
            }

            BuildingConstructionInstantFinishedWasPushed = false;

            // Only ResponseReceived ends the step; Timeout re-simulates the free-skip tap, and
            // other statuses leave the listener in place.
            if (status == ServerCommandStatus.ResponseReceived)
            {
                FinishBuildingConstructionConfirmSignal.RemoveListener(OnFinishBuildingConstruction);
                ActionFinished();
            }
            else if (status == ServerCommandStatus.Timeout)
            {
                ContextMenuPanelView contextMenu = ContextMenuPanelView.Instance;
                ContextMenuButtonView instantFinishBtnView = contextMenu.GetButtonView(ContextMenuButtonType.FreeSkip);
                TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, instantFinishBtnView.MenuButton.gameObject,
                                        BuildingConstructionInstantFinishCallback);
            }
        }

        /// <summary>
        /// Any status ends this step. The listener is removed and the tutorial's interaction button
        /// is hidden before finishing.
        /// </summary>
        private void OnUnitRepaired(ServerCommandStatus status, FinishRepairUnitConfirmVO confirmVO)
        {
            if (!InstantRepairWasPushed)
            {
                NavigationStepWasSkippedSignal.Dispatch();
            }

            FinishRepairUnitConfirmSignal.RemoveListener(OnUnitRepaired);
            TutorialPanelView.Instance.HideInteractionButton();
            ActionFinished();
        }

        /// <summary>
        /// ResponseReceived and ValidationError both end the step. Timeout repeats the repair tap
        /// on the first entry while keeping the listener. Other statuses are ignored.
        /// </summary>
        private void OnRepairUnitConfirm(ServerCommandStatus status, StartRepairUnitConfirmVO confirmVO)
        {
            switch (status)
            {
                case ServerCommandStatus.ResponseReceived:
                    StartRepairUnitConfirmSignal.RemoveListener(OnRepairUnitConfirm);
                    ActionFinished();
                    break;
                case ServerCommandStatus.Timeout:
                    TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                    ArmyManagementDialogView armyManagementDialogView = ArmyManagementDialogView.Instance;
                    List<UnitRepairInfoView> repairInfoViews = armyManagementDialogView.UnitRepairInfoViewsList;
                    tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, repairInfoViews[0].ButtonRepair.gameObject,
                    RepairButtonCallback);
                    break;
                case ServerCommandStatus.ValidationError:
                    StartRepairUnitConfirmSignal.RemoveListener(OnRepairUnitConfirm);
                    ActionFinished();
                    break;
            }
        }

        /// <summary>
        /// Success and HasOngoingConstruction both end the step. UnknownError repeats the
        /// instant-build tap. Other statuses leave the listener waiting.
        /// </summary>
        private void OnStartInstantBuildingConstruction(StartBuildingConstructionConfirmVO confirmVO, CommandStatusEnum status)
        {
            if (status == CommandStatusEnum.Success)
            {
                StartBuildingConstructionConfirmSignal.RemoveListener(OnStartInstantBuildingConstruction);
                ActionFinished();
            }
            else if (status == CommandStatusEnum.UnknownError)
            {
                TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                ConstructionConfirmationDialogView constructionConfirmationDialogView = ConstructionConfirmationDialogView.Instance;
                tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, constructionConfirmationDialogView.InstantBuildButton.gameObject,
                InstantBuildBuildingCallback);
            }
            else if(status == CommandStatusEnum.HasOngoingConstruction)
            {
                StartBuildingConstructionConfirmSignal.RemoveListener(OnStartInstantBuildingConstruction);
                ActionFinished();
            }
        }

        /// <summary>
        /// Success ends the step and UnknownError repeats the BuildButton tap. Unlike the instant
        /// variant, HasOngoingConstruction does not end it.
        /// </summary>
        private void OnStartBuildingConstruction(StartBuildingConstructionConfirmVO confirmVO, CommandStatusEnum status)
        {
            if (status == CommandStatusEnum.Success)
            {
                StartBuildingConstructionConfirmSignal.RemoveListener(OnStartBuildingConstruction);
                ActionFinished();
            }
            else if (status == CommandStatusEnum.UnknownError)
            {
                TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                ConstructionConfirmationDialogView constructionConfirmationDialogView = ConstructionConfirmationDialogView.Instance;
                tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, constructionConfirmationDialogView.BuildButton.gameObject,
                BuildBuildingCallback);
            }
        }
        #endregion

        #region Utility

        /// <summary>
        /// Finds the slot view and returns the ModelUniqueId of the building view it holds. The
        /// slot must exist and contain a building view for the OpenContextMenu step to get a key.
        /// </summary>
        private ServerEntityKey GetBuildingUniqueIdBySlotId(int slotId)
        {
            BuildingSlotView slotView = BaseManagementView.Instance.GetSlotView(slotId);
            ServerEntityKey buildingUniqueId = slotView.BuildingView.ModelUniqueId;

            return buildingUniqueId;
        }

        #endregion
    }
}
