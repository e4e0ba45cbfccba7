/*
 * Mediates the context menu panel. It closes the menu on several touch gestures that hit an object
 * and when the main menu button is pressed, forwards menu button presses together with the item
 * model the menu was opened for, and asks for a content refresh when the view requests one. The
 * six gesture handlers and the main menu listener are added in OnPanelRegister and removed one for
 * one in OnPanelRemove, using the same delegate so each removal matches its addition. Closing
 * through a gesture, the main menu button or the view's close callback dispatches
 * ContextMenuButtonPressedSignal with null.
 */
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.view.mediators.vo;
using com.elroria.actionRTS.commons.ui.view.signals;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.contexts.main.view.signals.vo;
using com.elroria.actionRTS.input;
using com.elroria.actionRTS.input.enums;
using com.elroria.actionRTS.ui.view.mediators;
using UnityEngine;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class ContextMenuPanelMediator : PanelMediator<ContextMenuPanelView, ContextMenuPropertiesVO>
    {
        [Inject]
        public IInputManager InputManager { get; set; }

        [Inject]
        public ContextMenuUpdateSignal ContextMenuUpdateSignal { get; set; }

        [Inject]
        public ContextMenuButtonPressedSignal ContextMenuButtonPressedSignal { get; set; }

        [Inject]
        public MainMenuButtonPressedSignal MainMenuButtonPressedSignal { get; set; }

        protected override void OnPanelRegister()
        {
            // Every listed gesture maps to the same handler, so a pinch, long tap, double tap,
            // drag or swipe whose gesture reports a picked object closes the menu just as a simple
            // tap does.
            InputManager.AddAction(ActionSet.PlayerControlDefault, Touches.Pinch, OnSimpleTap);
            InputManager.AddAction(ActionSet.PlayerControlDefault, Touches.LongTap, OnSimpleTap);
            InputManager.AddAction(ActionSet.PlayerControlDefault, Touches.SimpleTap, OnSimpleTap);
            InputManager.AddAction(ActionSet.PlayerControlDefault, Touches.DoubleTap, OnSimpleTap);
            InputManager.AddAction(ActionSet.PlayerControlDefault, Touches.DragStart, OnSimpleTap);
            InputManager.AddAction(ActionSet.PlayerControlDefault, Touches.SwipeStart, OnSimpleTap);

            View.RegisterCallbacks(OnClosePanel, UpdateContextMenu, OnContextMenuButtonPressed);
            MainMenuButtonPressedSignal.AddListener(OnMainMenuButtonPressed);
        }

        protected override void OnPanelRemove()
        {
            InputManager.RemoveAction(ActionSet.PlayerControlDefault, Touches.Pinch, OnSimpleTap);
            InputManager.RemoveAction(ActionSet.PlayerControlDefault, Touches.LongTap, OnSimpleTap);
            InputManager.RemoveAction(ActionSet.PlayerControlDefault, Touches.SimpleTap, OnSimpleTap);
            InputManager.RemoveAction(ActionSet.PlayerControlDefault, Touches.DoubleTap, OnSimpleTap);
            InputManager.RemoveAction(ActionSet.PlayerControlDefault, Touches.DragStart, OnSimpleTap);
            InputManager.RemoveAction(ActionSet.PlayerControlDefault, Touches.SwipeStart, OnSimpleTap);

            MainMenuButtonPressedSignal.RemoveListener(OnMainMenuButtonPressed);
        }

        protected override void OnPropertiesUpdate(ContextMenuPropertiesVO newScreenProperties)
        {
            View.ConfigureContextMenu(newScreenProperties);
        }

        private void OnMainMenuButtonPressed()
        {
            OnClosePanel();
        }

        private void OnSimpleTap(Gesture gesture)
        {
            // Gestures with no picked object leave the menu open.
            if (gesture.pickedObject != null)
                OnClosePanel();
        }

        private void OnClosePanel()
        {
            // The signal carries null here, unlike the filled ContextMenuButtonPressedVO sent for
            // a button press, and it is dispatched before Close.
            ContextMenuButtonPressedSignal.Dispatch(null);
            Close();
        }

        private void OnContextMenuButtonPressed(ContextMenuButtonVO ctxMenuBtnVo)
        {
            // A button flagged IsKeepContextMenuOpenAfterClick leaves the panel open; any other
            // button closes the panel before its press is dispatched. A null button causes neither
            // a close nor a dispatch.
            if (ctxMenuBtnVo != null && !ctxMenuBtnVo.IsKeepContextMenuOpenAfterClick)
            {
                Close();
            }

            if (ctxMenuBtnVo != null)
            {
                ContextMenuButtonPressedVO ctxMenuBtnPressedVO = new ContextMenuButtonPressedVO
                {
                    ItemModel = PreviousScreenProperties.ItemModel,
                    ContextMenuButtonVo = ctxMenuBtnVo
                };

                ContextMenuButtonPressedSignal.Dispatch(ctxMenuBtnPressedVO);
            }
        }

        private void UpdateContextMenu()
        {
            ContextMenuOpenUpdateVO ctxMenuOpenUpdateVO = new ContextMenuOpenUpdateVO
            {
                ItemModel = PreviousScreenProperties.ItemModel
            };

            ContextMenuUpdateSignal.Dispatch(ctxMenuOpenUpdateVO);
        }
    }
}
