/*
 * Runs the actions of a navigation step one at a time and signals when the whole step is done. A
 * step arrives through NavigationPerformActionsSignal and is kept in CurrentStep, while
 * CurrentActionIndex walks its ActionsToPerform list. PerformNextAction sends each action first to
 * the overridable HandleAction and otherwise to its own chain of type checks. Most branches end by
 * calling ActionFinished, either at once, after a delay through Invoke, or from a callback handed
 * to a view. ActionFinished advances the index and calls PerformNextAction again. When the list
 * runs out, the step is cleared and NavigationActionFinishedSignal and NavigationCheckSignal are
 * dispatched.
 */
using com.elroria;
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.view.managers;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.input;
using com.elroria.actionRTS.input.enums;
using com.elroria.actionRTS.navigation.enums;
using com.elroria.actionRTS.navigation.model.param;
using com.elroria.actionRTS.navigation.signals;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.ggLog;
using com.elroria.network.signals;
using strange.extensions.mediation.impl;
using System;
using com.elroria.actionRTS.contexts.main.utils.tracking.constants;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.contexts.gameplay.startup;
using com.elroria.actionRTS.contexts.main.signals;

namespace com.elroria.actionRTS.navigation.view.mediators
{
    public abstract class ANavigationHandlerMediator : Mediator
    {

        /// <summary>
        /// Strange's injector fills every [Inject] property below before OnRegister runs, so the
        /// listeners added there can rely on these signals and services being set.
        /// </summary>
        [Inject]
        public NavigationCheckSignal NavigationCheckSignal
        {
            get;
            set;
        }

        [Inject]
        public NavigationFinishedSignal NavigationFinishedSignal
        {
            get;
            set;
        }

        [Inject]
        public NavigationActionFinishedSignal NavigationActionFinishedSignal
        {
            get;
            set;
        }

        [Inject]
        public NavigationPerformActionsSignal NavigationPerformActionsSignal
        {
            get;
            set;
        }

        [Inject]
        public ClientReconnectionFailedSignal ClientReconnectionFailedSignal
        {
            get;
            set;
        }

        [Inject]
        public LoadSceneSignal LoadSceneSignal
        {
            get;
            set;
        }

        [Inject]
        public OpenPanelSignal OpenPanelSignal
        {
            get;
            set;
        }

        [Inject]
        public ClosePanelSignal ClosePanelSignal
        {
            get;
            set;
        }

        [Inject]
        public OpenDialogSignal OpenDialogSignal
        {
            get;
            set;
        }

        [Inject]
        public CloseDialogSignal CloseDialogSignal
        {
            get;
            set;
        }

        [Inject]
        public ISceneModel SceneModel
        {
            get;
            set;
        }

        [Inject]
        public IInputManager InputManager
        {
            get;
            set;
        }

        [Inject]
        public UpdateResourcesPanelSignal UpdateResourcesPanelSignal
        {
            get;
            set;
        }

        [Inject]
        public OpenShopDialogSignal OpenShopDialogSignal
        {
            get;
            set;
        }

        [Inject]
        public ShowTextAlertSignal ShowTextAlertSignal
        {
            get;
            set;
        }

        [Inject]
        public OpenEventIconPanelSignal OpenEventIconPanelSignal
        {
            get;
            set;
        }

        [Inject]
        public CloseEventIconPanelSignal CloseEventIconPanelSignal
        {
            get;
            set;
        }

        [Inject]
        public ITutorialDAO TutorialDAO
        {
            get;
            set;
        }

        [Inject]
        public OpenInboxDialogSignal OpenInboxDialogSignal
        {
            get;
            set;
        }

        [Inject]
        public OpenInboxMessageDialogSignal OpenInboxMessageDialogSignal
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the step now being run, or null when no step is active. PerformNextAction resets
        /// it to null when a step ends, and so does the same-scene LoadScene branch.
        /// </summary>
        private NavigationStepModel CurrentStep;

        /// <summary>
        /// Index into CurrentStep.ActionsToPerform of the action now running. ActionFinished reads
        /// it before incrementing, so it must still point at the running action when a delayed or
        /// callback completion arrives.
        /// </summary>
        private int CurrentActionIndex;

        protected ANavigationHandlerMediator()
        {
        }

        /// <summary>
        /// Returns true only when it has taken over the action and already called ActionFinished. A
        /// false result sends the action on to the built-in chain in PerformNextAction. Overrides
        /// can claim further types and should call base to keep these ones.
        /// </summary>
        public virtual bool HandleAction(NavigationActionModel action)
        {
            // An UpdateUI action whose params are missing or of the wrong type returns false.
            // PerformNextAction has no UpdateUI branch, so such an action ends at the final
            // "Couldn't handle" warning and is then skipped.
            if (action.Type == NavigationActionType.UpdateUI)
            {
                var updateUI = action.Params as NavigationActionParam_UpdateUI;
                if (updateUI != null)
                {
                    UpdateResourcesPanelSignal.Dispatch(new ResourcePanelVO()
                    {
                        HideFeedbackButton = updateUI.HideFeedbackButton
                    });
                    // When HidePrimeTime is true the event icon panel is closed; when it is false
                    // the panel is opened again with an empty VO.
                    if (updateUI.HidePrimeTime)
                    {
                        CloseEventIconPanelSignal.Dispatch();
                    }
                    else
                    {
                        OpenEventIconPanelSignal.Dispatch(new EventIconPanelVO());
                    }
                    ActionFinished();
                    return true;
                }
                return false;
            }

            // Unlike UpdateUI, missing params here still count as handled: the warning is logged
            // and the step moves on.
            if (action.Type == NavigationActionType.OpenDialog)
            {

                NavigationActionParam_OpenDialog openDialog = action.Params as NavigationActionParam_OpenDialog;
                if (openDialog != null)
                {
                    // The screen id is the dialog name from the params with the "Default" variant,
                    // and ForceForeground is used as its priority.
                    OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier(openDialog.DialogName, "Default"),
                                                                openDialog.ScreenProperties),
                                                                DialogPriority.ForceForeground);
                }
                else
                {
                    GGLog.LogWarning("Params cannot be null!", LogMessageType.Tutorial);
                }
                ActionFinished();
                return true;
            }

            if (action.Type == NavigationActionType.ShowTextAlert)
            {
                NavigationActionParam_ShowTextAlert showTextAlert = action.Params as NavigationActionParam_ShowTextAlert;
                if (showTextAlert != null)
                {
                    ShowTextAlertSignal.Dispatch(showTextAlert.ShowTextAlertVO);
                }
                else
                {
                    GGLog.LogWarning("Params cannot be null!", LogMessageType.Tutorial);
                }
                ActionFinished();
                return true;
            }

            if (action.Type == NavigationActionType.OpenInboxDialog)
            {
                OpenInboxDialogSignal.Dispatch();
                ActionFinished();
                return true;
            }

            if (action.Type == NavigationActionType.OpenInboxMessageDialog)
            {
                NavigationActionParam_OpenInboxMessageDialog openInboxMessageDialog = action.Params as NavigationActionParam_OpenInboxMessageDialog;
                // Only -1 is rejected as "no message". Every other id is dispatched, so -2, for
                // example, would still be sent.
                if (openInboxMessageDialog != null && openInboxMessageDialog.MessageId != -1)
                {
                    OpenInboxMessageDialogSignal.Dispatch(openInboxMessageDialog.MessageId);
                }
                else
                {
                    GGLog.LogWarning("Params cannot be null and MessageId must be greater than -1.", LogMessageType.Tutorial);
                }
                ActionFinished();
                return true;
            }

            return false;
        }

        /// <summary>
        /// The three listeners connect this mediator to step delivery, to the end-of-navigation
        /// hook and to reconnection failure.
        /// </summary>
        public override void OnRegister()
        {
            base.OnRegister();
            NavigationFinishedSignal.AddListener(OnNavigationFinished);
            NavigationPerformActionsSignal.AddListener(OnNavigationPerformActions);
            ClientReconnectionFailedSignal.AddListener(OnClientReconnectionFailed);
        }

        /// <summary>
        /// Acts only when no gameplay context instance exists. In that case it hides everything on
        /// the tutorial panel and unlocks its screen, if the panel is present.
        /// </summary>
        private void OnClientReconnectionFailed()
        {
            GameplayContextEntryPoint gameplayContext = GameplayContextEntryPoint.Instance;

            if (gameplayContext != null)
            {
                return;
            }

            TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
            if (tutorialPanelView != null)
            {
                tutorialPanelView.HideAll();
                tutorialPanelView.UnlockScreen();
            }
        }

        public override void OnRemove()
        {
            base.OnRemove();
            NavigationFinishedSignal.RemoveListener(OnNavigationFinished);
            NavigationPerformActionsSignal.RemoveListener(OnNavigationPerformActions);
        }

        /// <summary>
        /// Completion callback for every action. It runs OnAfterPerformAction on the current
        /// action, increments the index and starts the next action synchronously. A run of actions
        /// that finish at once therefore recurses on the call stack until one waits or the step
        /// ends. The name is also passed as a string to Invoke, so renaming the method breaks those
        /// delayed calls. Calling it requires CurrentStep to be non-null and the index to be in
        /// range.
        /// </summary>
        protected void ActionFinished()
        {
            OnAfterPerformAction(CurrentStep.ActionsToPerform[CurrentActionIndex]);
            CurrentActionIndex++;
            PerformNextAction();
        }

        /// <summary>
        /// The same step object sent again is ignored, by reference comparison. A different step
        /// arriving while one is active logs a warning, replaces the active step and restarts at
        /// index 0.
        /// </summary>
        private void OnNavigationPerformActions(NavigationStepModel step)
        {
            if (step == CurrentStep)
            {
                return;
            }
            if (CurrentStep != null)
            {
                GGLog.LogWarning("Receiving two steps at same time not supported", LogMessageType.Tutorial);
            }

            CurrentStep = step;
            CurrentActionIndex = 0;
            PerformNextAction();
        }

        /// <summary>
        /// Order matters here: OnBeforePerformAction runs before any handler, so input is already
        /// disabled while the action executes. HandleAction also gets first claim over the built-in
        /// branches.
        /// </summary>
        private void PerformNextAction()
        {
            // An empty list ends the step at once. For a list of 3 actions, index 3 after the
            // third finishes gives 3 >= 3, so the step ends. CurrentStep is cleared before the
            // dispatches, so a new step delivered by a NavigationCheckSignal listener is accepted
            // without the "two steps" warning.
            if (CurrentStep == null || CurrentActionIndex >= CurrentStep.ActionsToPerform.Count)
            {
                CurrentStep = null;
                NavigationActionFinishedSignal.Dispatch();
                NavigationCheckSignal.Dispatch();
                return;
            }
            NavigationActionModel action = CurrentStep.ActionsToPerform[CurrentActionIndex];

            OnBeforePerformAction(action);

            if (HandleAction(action))
            {
                return;
            }

            // Saves the chapter ID from the params as seen through the tutorial DAO, then
            // continues to the next action.
            if (action.Type == NavigationActionType.TutorialChapterFinished)
            {
                var lastChapterId = action.Params as NavigationActionParam_TutorialChapterFinished;
                TutorialDAO.SaveChapterWasSeen(lastChapterId.ChapterID, true);

                ActionFinished();
                return;
            }

            // Time is a delay in seconds for Unity's Invoke. The index stays on this action until
            // ActionFinished fires.
            if (action.Type == NavigationActionType.WaitingTime)
            {
                var waitingTime = action.Params as NavigationActionParam_WaitingTime;
                Invoke("ActionFinished", waitingTime.Time);
                return;
            }

            // The finished signal goes out before the load, and ActionFinished is never called on
            // this path. When the scene differs, CurrentStep and the index are left as they are.
            // When it is the same scene, the step is dropped and a new check is dispatched
            // instead.
            if (action.Type == NavigationActionType.LoadScene)
            {
                NavigationActionFinishedSignal.Dispatch();
                var loadScene = action.Params as NavigationActionParam_LoadScene;
                if (SceneModel.ActiveScene != loadScene.Scene)
                {
                    LoadSceneSignal.Dispatch(loadScene.Scene, loadScene.SceneParams, false);
                }
                else
                {
                    // hack, needed for loading the same scene at another phase
                    CurrentStep = null;
                    NavigationCheckSignal.Dispatch();
                }
                return;
            }

            // If the tutorial panel already exists, the action finishes at once. Otherwise the
            // panel is opened in the foreground layer, and ActionFinished runs 0.1 s after the
            // open callback fires.
            if (action.Type == NavigationActionType.OpenTutorialPanel)
            {
                if (TutorialPanelView.Instance != null)
                {
                    ActionFinished();
                    return;
                }

                OpenPanelSignal.Dispatch(new OpenPanelVO( new ScreenIdentifier("TutorialPanel", "Default"),
                                                            new TutorialPanelPropertiesVO(),
                                                            PanelLayerType.Foreground,
                                                            si =>
                                                            {
                                                                Invoke("ActionFinished", 0.1f);
                                                            }
                                                            ));
                return;
            }

            // Closing is dispatched and the action finishes after a fixed 0.1 s, without waiting
            // for any close confirmation.
            if (action.Type == NavigationActionType.CloseTutorialPanel)
            {
                ClosePanelSignal.Dispatch(new ScreenIdentifier("TutorialPanel", "Default"));
                Invoke("ActionFinished", 0.1f);
                return;
            }

            if (action.Type == NavigationActionType.CloseQuestsDialog)
            {
                CloseDialogSignal.Dispatch(new ScreenIdentifier("QuestDialog", "Default"));
                ActionFinished();
                return;
            }

            // All the tutorial-panel actions follow this pattern: a missing panel or missing
            // params log a warning and move on rather than stall the step. The unlock params are
            // only checked for presence; none of their values are read.
            if (action.Type == NavigationActionType.TutorialUnlockScreen)
            {
                TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;

                if (tutorialPanelView != null)
                {
                    NavigationActionParam_TutorialUnlockScreen unlockParams = action.Params as NavigationActionParam_TutorialUnlockScreen;
                    if (unlockParams == null)
                    {
                        GGLog.LogWarning("Params is null for action " + action.Type, LogMessageType.Tutorial);
                        ActionFinished();
                        return;
                    }

                    tutorialPanelView.UnlockScreen();
                    ActionFinished();
                }
                else
                {
                    GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                    ActionFinished();
                }
                return;
            }
			
            if (action.Type == NavigationActionType.HideAllFromTutorialPanel)
            {
                TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;

                if (tutorialPanelView != null)
                {
					NavigationActionParam_HideAllFromTutorialPanel unlockParams = action.Params as NavigationActionParam_HideAllFromTutorialPanel;
                    if (unlockParams == null)
                    {
                        GGLog.LogWarning("Params is null for action " + action.Type, LogMessageType.Tutorial);
                        ActionFinished();
                        return;
                    }

                    tutorialPanelView.HideAll();
                    ActionFinished();
                }
                else
                {
                    GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                    ActionFinished();
                }
                return;
            }
			
            // Handled here only when TargetObject is null. With a target set, no later branch
            // matches this type, so the action ends at the final warning. When
            // WaitUntilActionIsFinished is set, the overlay's callback drives ActionFinished.
            if (action.Type == NavigationActionType.ShowDarkOverlay)
            {
                TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;

                if (tutorialPanelView != null)
                {
                    NavigationActionParam_ShowDarkOverlay darkOverlayParams = action.Params as NavigationActionParam_ShowDarkOverlay;
                    if (darkOverlayParams == null)
                    {
                        GGLog.LogWarning("Params is null for action " + action.Type, LogMessageType.Tutorial);
                        ActionFinished();
                        return;
                    }

                    if (darkOverlayParams.TargetObject == null)
                    {
                        if (action.Params.WaitUntilActionIsFinished)
                        {
                            tutorialPanelView.ShowDarkOverlay(ActionFinished);
                        }
                        else
                        {
                            tutorialPanelView.ShowDarkOverlay(null);

                            ActionFinished();
                        }
                        return;
                    }
                }
                else
                {
                    GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                    ActionFinished();
                    return;
                }
            }

            // CharacterType is cast straight to the TutorialPanelView.TutorialCharacter enum. When
            // waiting is requested, the dialog's callback advances the step; otherwise the step
            // advances immediately.
            if (action.Type == NavigationActionType.ShowCharacterDialog)
            {
                TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;

                NavigationActionParam_ShowCharacterDialog characterDialogParams = action.Params as NavigationActionParam_ShowCharacterDialog;
                
                if (tutorialPanelView != null)
                {
                    if (action.Params.WaitUntilActionIsFinished)
                    {
                        tutorialPanelView.ShowCharacterDialog(characterDialogParams.AdvisorPosition, characterDialogParams.TextID, ActionFinished, (TutorialPanelView.TutorialCharacter)characterDialogParams.CharacterType);
                    }
                    else
                    {
                        tutorialPanelView.ShowCharacterDialog(characterDialogParams.AdvisorPosition, characterDialogParams.TextID, null, 
                            (TutorialPanelView.TutorialCharacter)characterDialogParams.CharacterType);

                        ActionFinished();
                    }
                }
                else
                {
                    GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                    ActionFinished();
                }
                return;
            }

            // Always finishes, whether or not the panel exists.
            if (action.Type == NavigationActionType.HideCharacterDialog)
            {
                TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;

                if (tutorialPanelView != null)
                {
                    tutorialPanelView.HideCharacterDialog();
                }
                else
                {
                    GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                }               

                ActionFinished();

                return;
            }

            // Uses the same wait-or-continue pattern as the character dialog, passing every text
            // id in one call.
            if (action.Type == NavigationActionType.ShowAdvisorMessage)
            {
                TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;

                NavigationActionParam_ShowAdvisorMessage advisorMessageParams = action.Params as NavigationActionParam_ShowAdvisorMessage;

                if (tutorialPanelView != null)
                {

                    if (action.Params.WaitUntilActionIsFinished)
                    {
                        tutorialPanelView.ShowAdvisorMessages(advisorMessageParams.TextIDs, ActionFinished);
                    }
                    else
                    {
                        tutorialPanelView.ShowAdvisorMessages(advisorMessageParams.TextIDs, null);

                        ActionFinished();
                    }
                }
                else
                {
                    GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                    ActionFinished();
                }

                return;
            }

            // Only two combinations are handled: tapping the tutorial panel button, and closing
            // the help dialog. Any other combination, or missing params, falls through to the
            // final warning and is skipped.
            if (action.Type == NavigationActionType.WaitForUserInteraction)
            {
                NavigationActionParam_WaitForUserInteraction waitForUserInteractionParams = action.Params as NavigationActionParam_WaitForUserInteraction;

                if (waitForUserInteractionParams != null)
                {
                    if (waitForUserInteractionParams.UserInteractionType == NavigationUserInteractionType.TapButton &&
                        waitForUserInteractionParams.TargetObject.Type == NavigationActionTargetObjectType.TutorialPanel)
                    {
                        TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;

                        if (tutorialPanelView != null)
                        {
                            tutorialPanelView.WaitForButtonAction(ActionFinished);
                        }
                        else
                        {
                            GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
                            ActionFinished();
                        }
                        return;
                    }
                    else if (waitForUserInteractionParams.UserInteractionType == NavigationUserInteractionType.CloseDialog &&
                            waitForUserInteractionParams.TargetObject.Type == NavigationActionTargetObjectType.HelpDialog)
                    {
                        HelpDialogView helpDialog = HelpDialogView.Instance;

                        if (helpDialog != null)
                        {
                            helpDialog.TriggerAfterClosing(ActionFinished);
                        }
                        else
                        {
                            GGLog.LogWarning("OpenHelpDialog action required before " + action.Type, LogMessageType.Tutorial);
                            ActionFinished();
                        }
                        return;
                    }
                }
            }

            // Only an arrow on the tutorial panel's object named "Button" is handled, and it
            // finishes even when the panel is missing. Any other target falls through to the final
            // warning.
            if (action.Type == NavigationActionType.ShowArrow)
            {
                NavigationActionParam_ShowArrow showArrowParams = action.Params as NavigationActionParam_ShowArrow;

                if (showArrowParams != null)
                {
                    NavigationActionTargetObjectType targetObjectType = showArrowParams.TargetObject.Type;

                    TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
                    float rotation = showArrowParams.Rotation;
                    string targetObjectName = showArrowParams.TargetObject.Name;

                    if (targetObjectType == NavigationActionTargetObjectType.TutorialPanel && targetObjectName == "Button")
                    {
                        if (tutorialPanelView != null)
                        {
                            tutorialPanelView.ShowArrowOnButton(rotation);
                        }
                        ActionFinished();
                        return;
                    }
                }
            }

            if (action.Type == NavigationActionType.HideArrow)
            {
                if (TutorialPanelView.Instance != null)
                {
                    TutorialPanelView.Instance.HideArrow();
                }
                ActionFinished();
                return;
            }

            // Hides the spotlight as well as the overlay. Without a panel it falls through to the
            // final warning and continues.
            if (action.Type == NavigationActionType.HideDarkOverlay)
            {
                TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;

                if (tutorialPanelView != null)
                {
					tutorialPanelView.HideDarkOverlay();
                    tutorialPanelView.HideSpotlight();
                    ActionFinished();
                    return;
                }
            }

            // Opens the hard-currency shop, tagged with the payment-quest click source, and
            // continues without waiting for the shop.
            if (action.Type == NavigationActionType.OpenPaymentShop)
            {
                OpenShopDialogSignal.Dispatch(ClickSourceIdConstants.DoAPaymentQuest, ShopTypeEnum.HardCurrencyShop);
                ActionFinished();
                return;
            }

            if (action.Type == NavigationActionType.SetActionCamera)
            {
                var showCamera = action.Params as NavigationActionParam_SetActionCamera;
                // The camera is turned off unless the params exist with IsEnabled true. For
                // example, IsEnabled false sets IsActionCameraOff to true, and missing params also
                // turn it off.
                MonoSingleton<CameraManager>.Instance.IsActionCameraOff = showCamera == null || !showCamera.IsEnabled;
                ActionFinished();
                return;
            }
            
            // Catch-all for unknown types and unmatched cases: each is logged and skipped so the
            // step can still end.
            GGLog.LogWarning("Couldn't handle action of type " + action.Type, LogMessageType.Tutorial);
            ActionFinished();
        }

        /// <summary>
        /// Paired with OnAfterPerformAction: input is disabled before the action when its flag is
        /// set. Overrides should call base to keep the pair intact.
        /// </summary>
        protected virtual void OnBeforePerformAction(NavigationActionModel action)
        {
            if (action.DisablesInputManager)
            {
                InputManager.State = InputManagerState.Disabled;
            }
        }

        /// <summary>
        /// Sets input to PlayerDefault rather than to whatever state it had before the action.
        /// </summary>
        protected virtual void OnAfterPerformAction(NavigationActionModel action)
        {
            if (action.DisablesInputManager)
            {
                InputManager.State = InputManagerState.PlayerDefault;
            }
        }

        /// <summary>
        /// Called when NavigationFinishedSignal fires. It is empty here so that subclasses can
        /// override it.
        /// </summary>
        protected virtual void OnNavigationFinished()
        {
        }
    }
}
