/*
 * Singleton tutorial overlay that scripted tutorial steps drive. It shows a character dialog with
 * text, darkens the screen or cuts a spotlight around a target, points an arrow, places an
 * invisible click catcher and blocks input. Awake fetches the input manager, hides every dialog,
 * selects dialog 0, hides all overlays, locks the screen and then publishes Instance. Steps learn
 * when to continue through callbacks: after the dialog's open animation, after the OK button, or
 * after a click on the target. Most dialog methods work on the shared selectedDialog.
 */
namespace com.elroria.actionRTS.commons.ui.view.views {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using com.elroria.actionRTS.navigation.enums;
    using com.elroria.actionRTS.ui.view.views;
    using com.elroria.ggLog;
    using UnityEngine;
    using UnityEngine.UI;

    public class TutorialPanelView : PanelScreenView {
        /// <summary>
        /// Set at the end of Awake and cleared in OnDestroy only while it still points to this
        /// object, so a newer instance is never cleared by an older one.
        /// </summary>
        public static TutorialPanelView Instance {
            get;
            private set;
        }

        [SerializeField]
        protected Image DarkOverlay;

        [SerializeField]
        protected TutorialArrow Arrow;

        /// <summary>
        /// Local Y positions for the Up and Bottom dialog placements in ShowCharacterDialog.
        /// </summary>
        [SerializeField]
        protected float TopPosition;

        [SerializeField]
        protected float BottomPosition;

        [SerializeField]
        protected TutorialInvisibleButton InteractionButton;

        [SerializeField]
        public TutorialSpotlight SpotlightPanel;

        [SerializeField]
        protected GameObject ScreenBlocker;

        /// <summary>
        /// Indexed by TutorialCharacter values: 0 is the advisor and 1 the antagonist.
        /// </summary>
        [SerializeField]
        protected TutorialCharacterDialog[] Dialogs;

        private com.elroria.actionRTS.input.IInputManager inputManager;

        private com.elroria.actionRTS.input.enums.InputManagerState previousState;

        /// <summary>
        /// Captured by LockScreen and written back by UnlockScreen.
        /// </summary>
        private com.elroria.actionRTS.input.enums.InputManagerState previousInputState;

        private TutorialCharacterDialog selectedDialog;

        /// <summary>
        /// Always the TutorialCharacter value of selectedDialog.
        /// </summary>
        private int selectedDialogIndex;

        #region Constructors

        protected override void Awake() {
            base.Awake();

            // Must come before LockScreen below, which reads inputManager.State.
            GetInputManager();

            // Hide Advisors
            for (var index = 0; index < Dialogs.Length; index++) {
                Dialogs[index].gameObject.SetActive(false);
            }
            //default dialog is the Advisor
            selectedDialogIndex = 0;
            selectedDialog = Dialogs[selectedDialogIndex];

            // Requires at least two dialogs. The footers start invisible with the OK buttons
            // active, so a button becomes usable only when ShowFooterButtons runs.
            Dialogs[0].FooterButtons.alpha = 0f;
            Dialogs[1].FooterButtons.alpha = 0f;
            Dialogs[0].ButtonOk.gameObject.SetActive(true);
            Dialogs[1].ButtonOk.gameObject.SetActive(true);

            // Relies on selectedDialog being set above, so that the dialog and its footer are also
            // reset.
            HideAll();

            // The tutorial starts with input blocked, and the input state at startup is recorded
            // for UnlockScreen.
            LockScreen();

            Instance = this;
        }

        #endregion

        #region Public Methods

        public void ShowInteractiveBtn(bool show) {
            // Half alpha makes the click area visible, and zero makes it invisible. Only the
            // colour changes; the button's active state and listeners are untouched.
            var alpha = show ? 0.5f : 0f;
        
            var image = InteractionButton.gameObject.GetComponent<Image>();
            if (image != null) {
                var color = image.color;
                color.a = alpha;
                image.color = color;
                image.SetMaterialDirty();
            }
        }

        private void GetInputManager() {
            // Requires the first context to be an MVCSContext. Otherwise the cast yields null and
            // the next line throws.
            var context = strange.extensions.context.impl.Context.firstContext as strange.extensions.context.impl.MVCSContext;
            var injectionBinder = context.injectionBinder;
            inputManager = injectionBinder.GetInstance<com.elroria.actionRTS.input.IInputManager>();
        }

        /// <summary>
        ///     Hides all elements. (Dark overlay, advisors and arrow)
        /// </summary>
        public void HideAll() {
            if (selectedDialog != null) {
                // Clearing the text keeps a reused dialog from showing the previous message when
                // it is next opened. The screen blocker and input lock are left as they are.
                selectedDialog.Message.Text = string.Empty;
                selectedDialog.gameObject.SetActive(false);
                HideFooterButtons();
            }

            if (DarkOverlay != null) {
                DarkOverlay.gameObject.SetActive(false);
            }

            if (InteractionButton != null) {
                InteractionButton.gameObject.SetActive(false);
            }

            if (Arrow != null) {
                Arrow.gameObject.SetActive(false);
            }

            if (SpotlightPanel != null) {
                SpotlightPanel.gameObject.SetActive(false);
            }
        }

        protected override void OnDestroy() {
            base.OnDestroy();
            if (Instance == this) {
                Instance = null;
            }
        }

        public void HideDarkOverlay() {
            if (DarkOverlay != null) {
                DarkOverlay.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The overlay and the spotlight are exclusive: this hides the spotlight and ShowSpotlight
        /// hides the overlay. The callback runs synchronously.
        /// </summary>
        public void ShowDarkOverlay(Action callback) {
            if (SpotlightPanel != null) {
                SpotlightPanel.gameObject.SetActive(false);
            }

            if (DarkOverlay != null) {
                DarkOverlay.gameObject.SetActive(true);
            }

            if (callback != null) {
                callback();
            }
        }

        public void ShowSpotlight(TutorialPanelView_TargetAreaType targetType, GameObject targetArea, Rect sizeRef = new Rect()) {
            if (DarkOverlay != null) {
                DarkOverlay.gameObject.SetActive(false);
            }

            // The dark overlay is already hidden when this early return happens.
            if (SpotlightPanel == null || targetArea == null) {
                GGLog.LogWarning("Spotlight and target area cannot be null!", LogMessageType.Tutorial);
                return;
            }

            // Any other type value leaves the spotlight unchanged.
            if (targetType == TutorialPanelView_TargetAreaType.ObjectUI) {
                SpotlightPanel.Follow2dTarget(targetArea, sizeRef);
            }
            else if (targetType == TutorialPanelView_TargetAreaType.Object3d) {
                SpotlightPanel.Follow3dTarget(targetArea, sizeRef);
            }
        }

        public void HideSpotlight() {
            if (SpotlightPanel != null) {
                SpotlightPanel.Hide();
            }
        }

        public void HideCharacterDialog() {
            if (selectedDialog != null) {
                selectedDialog.gameObject.SetActive(false);
            }
        }

        /// <summary>
        ///     Show the advisor dialog in the sceen.
        /// </summary>
        /// <param name="position">The position of the dialog window</param>
        /// <param name="textID">The text key</param>
        /// <param name="callback">The function to call when the dialog is shown</param>
        public void ShowCharacterDialog(NavigationActionAdvisorPosition position, string textID, Action callback, TutorialCharacter character = TutorialCharacter.Advisor) {
            var hasToWait = false;
            // The enum value doubles as the index into Dialogs.
            var characterNumber = (int) character;

            // With no selected dialog nothing is shown, but the callback is still scheduled, with
            // no wait.
            if (selectedDialog != null) {
                if (characterNumber != selectedDialogIndex) {
                    selectedDialog.gameObject.SetActive(false);
                    selectedDialogIndex = characterNumber;
                    selectedDialog = Dialogs[selectedDialogIndex];
                }

                // True only when the dialog is being opened now, so the callback waits for its
                // opening animation. Example: switching from the advisor to the hidden antagonist
                // waits the antagonist's AnimationTime, while updating text in an open dialog
                // waits 0.
                hasToWait = !selectedDialog.gameObject.activeSelf;
                selectedDialog.gameObject.SetActive(true);
                // Hidden so that an OK button from an earlier step cannot be pressed before
                // WaitForButtonAction shows it again.
                HideFooterButtons();
                selectedDialog.Message.Text = string.Empty;

                var rect = selectedDialog.gameObject.GetComponent<RectTransform>();
                if (rect != null) {
                    // Any other position value keeps the dialog's previous position.
                    switch (position) {
                        case NavigationActionAdvisorPosition.Up:
                            rect.transform.localPosition = new Vector3(0, TopPosition);
                            break;
                        case NavigationActionAdvisorPosition.Center:
                            rect.transform.localPosition = new Vector3(0, 0);
                            break;
                        case NavigationActionAdvisorPosition.Bottom:
                            rect.transform.localPosition = new Vector3(0, BottomPosition);
                            break;
                    }
                }

                selectedDialog.Message.Text = textID;
            }

            if (callback != null) {
                // The callback is always deferred through a coroutine. WaitForSeconds uses scaled
                // time, so a time scale of 0 holds the callback until time resumes.
                StartCoroutine(ShowAdvisorAnimationFinished(callback, hasToWait ? selectedDialog.AnimationTime : 0));
            }
        }

        private IEnumerator ShowAdvisorAnimationFinished(Action callback, float waitTime) {
            yield return new WaitForSeconds(waitTime);
            callback();
        }

        public void ShowAdvisorMessages(List<string> textIDs, Action callback) {
            if (selectedDialog != null && textIDs != null && textIDs.Count > 0) {
                // Only the first ID is shown, lower-cased, and the callback runs immediately.
                selectedDialog.Message.Text = textIDs[0].ToLower();
            }

            if (callback != null) {
                callback();
            }
        }

        public void ShowArrow(TutorialPanelView_TargetAreaType targetType, GameObject target, float rotation, Vector3 offset = new Vector3()) {
            // The UI path checks for a null target and a RectTransform before following.
            if (targetType == TutorialPanelView_TargetAreaType.ObjectUI) {
                if (target == null) {
                    GGLog.LogWarning("Target cannot be null for type " + targetType, LogMessageType.Tutorial);
                    return;
                }

                var rect = target.GetComponent<RectTransform>();
                if (rect != null) {
                    Arrow.Follow2dTarget(target, rotation, offset);
                }
                else {
                    GGLog.LogWarning("Target doesn't have RectTransform", LogMessageType.Tutorial);
                }
            }
            else if (targetType == TutorialPanelView_TargetAreaType.Object3d) {
                Arrow.Follow3dTarget(target, rotation);
            }
        }

        /// <summary>
        /// Shows an arrow next to the button on the advisor panel.
        /// </summary>
        /// <param name="rotation">the rotating of which arrow should be rotated into</param>
        public void ShowArrowOnButton(float rotation) {
            if (selectedDialog == null) {
                return;
            }

            // Points the arrow at the current dialog's OK button, which is followed as a UI
            // target.
            var rect = selectedDialog.ButtonOk.GetComponent<RectTransform>();
            if (rect != null) {
                Arrow.Follow2dTarget(selectedDialog.ButtonOk.gameObject, rotation);
            }
            else {
                GGLog.LogWarning("Target Area doesn't have RectTransform", LogMessageType.Tutorial);
            }
        }

        public void HideArrow() {
            Arrow.Hide();
        }

        public void SimulateUserInteraction(TutorialPanelView_TargetAreaType targetType, GameObject targetArea, Action actionToPerform, Rect sizeRef = new Rect(), Vector3 offset = new Vector3()) {
            // Checked in this order: a null action only logs. A missing InteractionButton runs the
            // action at once so the tutorial does not stall. A null target logs and never runs the
            // action.
            if (actionToPerform == null) {
                GGLog.LogWarning("Action to Perform cannot be null", LogMessageType.Tutorial);
                return;
            }

            if (InteractionButton == null) {
                actionToPerform();
                return;
            }

            if (targetArea == null) {
                GGLog.LogWarning("Target Area cannot be null for type " + targetType, LogMessageType.Tutorial);
                return;
            }

            // A type value that matches neither check sets up nothing, and the action never runs.
            if (targetType == TutorialPanelView_TargetAreaType.ObjectUI) {
                InteractionButton.Follow2dTarget(targetArea, actionToPerform, sizeRef, offset);
            }

            if (targetType == TutorialPanelView_TargetAreaType.Object3d) {
                InteractionButton.Follow3dTarget(targetArea, actionToPerform, sizeRef, offset);
            }
        }

        /// <summary>
        /// Waits untill the ok button on the dialog pressed.
        /// </summary>
        /// <param name="buttonAction">the action which is called when pressed</param>
        public void WaitForButtonAction(Action buttonAction) {
            // Without a dialog, the action runs at once so the step does not stall.
            if (selectedDialog == null) {
                if (buttonAction != null)
                    buttonAction();
                return;
            }

            if (buttonAction != null) {
                // Added without clearing first. After the action runs, every listener on the OK
                // button is removed, including ones added elsewhere.
                selectedDialog.ButtonOk.onClick.AddListener(() => {
                    buttonAction();
                    selectedDialog.ButtonOk.onClick.RemoveAllListeners();
                });
                // Makes the footer visible and interactable so the OK button can be pressed.
                ShowFooterButtons();
            }
        }

        public void UnlockScreen() {
            ScreenBlocker.SetActive(false);
            // Restores the state recorded by the most recent LockScreen. Locking twice overwrites
            // the earlier recording.
            inputManager.State = previousInputState;
        }

        public void LockScreen() {
            ScreenBlocker.SetActive(true);
            // Only records the current state; the blocker object is what stops input here.
            previousInputState = inputManager.State;
        }

        public void HideInteractionButton() {
            InteractionButton.gameObject.SetActive(false);
        }

        private void ShowFooterButtons() {
            selectedDialog.FooterButtons.alpha = 1;
            selectedDialog.FooterButtons.interactable = true;
        }

        private void HideFooterButtons() {
            // Assumes selectedDialog is set. Its callers in this class check that first.
            selectedDialog.FooterButtons.alpha = 0;
            selectedDialog.FooterButtons.interactable = false;
        }

        #endregion

        public enum TutorialCharacter : int {
            
            Advisor = 0,
            
            Antagonist = 1,
        }

        /// <summary>
        /// ObjectUI targets are UI objects with a RectTransform, followed directly. Object3d
        /// targets are world objects projected through the main camera.
        /// </summary>
        public enum TutorialPanelView_TargetAreaType : int {
            
            ObjectUI = 0,
            
            Object3d = 1,
        }
    }
}
