/*
 * Connects the popover panel to input and dialog events so that at most one popover is open, and
 * it closes when the player interacts elsewhere. Prepared popovers arriving on
 * PopoverTriggeredSignal are shown by the view. Touch-start and over-UI gestures in both the
 * player and camera control sets close the popover unless they land on its own trigger. Closing
 * one dialog or all dialogs closes it too. Every subscription made on register is undone on
 * remove.
 */
using com.elroria.actionRTS.contexts.main.popovers.controller.signals;
using com.elroria.actionRTS.contexts.main.popovers.controller.vos;
using com.elroria.actionRTS.contexts.main.popovers.view.views;
using com.elroria.actionRTS.input;
using com.elroria.actionRTS.input.enums;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.view.mediators;

namespace com.elroria.actionRTS.contexts.main.popovers.view.mediators
{
    public class PopoverPanelMediator : PanelMediator<PopoverPanelView>
    {
        #region Injects

        [Inject]
        public IInputManager InputManager { get; set; }

        [Inject]
        public PopoverTriggeredSignal PopoverTriggeredSignal { get; set; }

        [Inject]
        public CloseDialogSignal CloseDialogSignal { get; set; }

        [Inject]
        public CloseAllDialogsSignal CloseAllDialogsSignal { get; set; }

        #endregion


        #region Protected Methods

        /// <summary>
        /// Gestures are registered for both action sets, so the popover closes whichever input mode
        /// is active.
        /// </summary>
        protected override void OnPanelRegister()
        {
            InputManager.AddAction(ActionSet.PlayerControlDefault, Touches.TouchStart, OnInputGesture);
            InputManager.AddAction(ActionSet.PlayerControlDefault, Touches.OverUiElement, OnInputGesture);
            InputManager.AddAction(ActionSet.CameraControlDefault, Touches.TouchStart, OnInputGesture);
            InputManager.AddAction(ActionSet.CameraControlDefault, Touches.OverUiElement, OnInputGesture);
            PopoverTriggeredSignal.AddListener(OnPopoverTriggered);
            CloseDialogSignal.AddListener(OnDialogClosed);
            CloseAllDialogsSignal.AddListener(OnAllDialogsClosed);
        }

        /// <summary>
        /// Removing exactly the same pairs stops the handlers from reaching a view that no longer
        /// exists after the panel is removed.
        /// </summary>
        protected override void OnPanelRemove()
        {
            InputManager.RemoveAction(ActionSet.PlayerControlDefault, Touches.TouchStart, OnInputGesture);
            InputManager.RemoveAction(ActionSet.PlayerControlDefault, Touches.OverUiElement, OnInputGesture);
            InputManager.RemoveAction(ActionSet.CameraControlDefault, Touches.TouchStart, OnInputGesture);
            InputManager.RemoveAction(ActionSet.CameraControlDefault, Touches.OverUiElement, OnInputGesture);
            PopoverTriggeredSignal.RemoveListener(OnPopoverTriggered);
            CloseDialogSignal.RemoveListener(OnDialogClosed);
            CloseAllDialogsSignal.RemoveListener(OnAllDialogsClosed);
        }
        #endregion


        #region Event Handling

        private void OnInputGesture(Gesture gesture)
        {
            // A gesture on the active popover's own trigger leaves it open. When that popover has
            // no trigger, a gesture that picked nothing also matches, because both sides are null.
            if (View.TriggerActivePopover == gesture.pickedObject || View.TriggerActivePopover == gesture.pickedUIElement)
            {
                return;
            }

            View.CloseActivePopover();
        }

        private void OnPopoverTriggered(PopoverVO vo)
        {
            View.ShowPopover(vo);
        }

        private void OnDialogClosed(ScreenIdentifier obj)
        {
            View.CloseActivePopover();
        }

        private void OnAllDialogsClosed()
        {
            View.CloseActivePopover();
        }
        #endregion
    }
}
