/*
 * Builds the menu from a ContextMenuPropertiesVO. Pooled button views are returned, a
 * name-to-sprite map is made from ButtonIcons, and one view per VO is taken from the pool in
 * ascending Position and given that map. Button views report presses and updates through private
 * forwarders, which call the callbacks from RegisterCallbacks. Those callbacks may be set before
 * or after ConfigureContextMenu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.commons.ui.view.mediators.vo;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    /// <summary>
    /// The context menu of a selected item: one button per ContextMenuButtonVO, in the order of
    /// their Position. Tapping the centre closes the menu.
    /// </summary>
    public class ContextMenuPanelView : PanelScreenView
    {
        /// <summary>
        /// Points at the most recently awakened panel and is cleared on destroy only while it still
        /// refers to this one.
        /// </summary>
        public static ContextMenuPanelView Instance { get; private set; }

        public Button CenterButton;
        public GameObjectPool ButtonPool = new GameObjectPool();
        public SpriteList ButtonIcons = new SpriteList();

        private readonly List<ContextMenuButtonView> buttons = new List<ContextMenuButtonView>();
        private Action onClose;
        private Action onUpdate;
        private Action<ContextMenuButtonVO> onButtonPressed;

        /// <summary>True once the menu shows its buttons.</summary>
        public bool IsInitialized { get; private set; }

        protected override void Awake()
        {
            Instance = this;
            base.Awake();
            if (CenterButton != null)
            {
                CenterButton.onClick.AddListener(OnTapOnCenterOfContextMenu);
            }
        }

        protected override void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
            base.OnDestroy();
        }

        public void RegisterCallbacks(Action closeCallback, Action updateCallback, Action<ContextMenuButtonVO> buttonPressedCallback)
        {
            onClose = closeCallback;
            onUpdate = updateCallback;
            onButtonPressed = buttonPressedCallback;
        }

        public void ConfigureContextMenu(ContextMenuPropertiesVO properties)
        {
            ButtonPool.ReturnAll();
            buttons.Clear();

            Dictionary<string, Sprite> icons = new Dictionary<string, Sprite>();
            if (ButtonIcons != null && ButtonIcons.Sprites != null)
            {
                foreach (Sprite sprite in ButtonIcons.Sprites.Where(s => s != null))
                {
                    // Sprites with the same name overwrite each other, so the later one in the
                    // list wins.
                    icons[sprite.name] = sprite;
                }
            }

            // A null button list gives an empty menu. OrderBy is stable, so positions 2, 0, 1 come
            // out as 0, 1, 2, and equal positions keep their list order.
            IEnumerable<ContextMenuButtonVO> buttonVOs = (properties.ContextMenuButtons ?? new List<ContextMenuButtonVO>()).OrderBy(b => b.Position);
            foreach (ContextMenuButtonVO buttonVO in buttonVOs)
            {
                ContextMenuButtonView button = ButtonPool.Get<ContextMenuButtonView>();
                // Callbacks are registered on every fill because the views come from the pool.
                button.RegisterCallbacks(OnButtonPressed, OnUpdate);
                button.SetupContextButton(buttonVO, icons);
                buttons.Add(button);
            }
            // Stays true after the first configure; nothing here sets it back to false.
            IsInitialized = true;
        }

        /// <summary>The shown button of that type; null when the menu has none.</summary>
        public ContextMenuButtonView GetButtonView(ContextMenuButtonType buttonType)
        {
            // With two buttons of one type, the one earlier in Position order is returned.
            return buttons.FirstOrDefault(b => b != null && b.ButtonType == buttonType);
        }

        public void OnTapOnCenterOfContextMenu()
        {
            if (onClose != null)
            {
                onClose();
            }
        }

        private void OnButtonPressed(ContextMenuButtonVO buttonVO)
        {
            if (onButtonPressed != null)
            {
                onButtonPressed(buttonVO);
            }
        }

        private void OnUpdate()
        {
            if (onUpdate != null)
            {
                onUpdate();
            }
        }
    }
}
