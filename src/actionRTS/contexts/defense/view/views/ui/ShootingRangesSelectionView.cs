/*
 * Cycles a selection through Land, Air and None each time the change button is clicked. It shows
 * the matching icon and toggle and raises SelectionChanged when the chosen type changes. Init must
 * be called before use: it wires the button, hides all icons and selects the first option.
 */
using System;
using com.elroria.actionRTS.contexts.defense.view.views.map;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using View = strange.extensions.mediation.impl.View;

namespace com.elroria.actionRTS.contexts.defense.view.views.ui
{
    /// <summary>
    /// View with a button that cycles through the shooting range options for defense buildings.
    /// </summary>
    public class ShootingRangesSelectionView : View
    {
        public event Action<ShootingRangeType> SelectionChanged;
        public Button ChangeButton;
        public Toggle[] OptionToggles;
        public Image[] RangeIcons;
        
        /// <summary>
        /// Index into options; it is 0 before Init runs.
        /// </summary>
        private int selectedIndex;
        private ShootingRangeType selection;

        private readonly ShootingRangeType[] options =
        {
            ShootingRangeType.Land,
            ShootingRangeType.Air,
            ShootingRangeType.None
        };

        public ShootingRangeType Selection
        {
            get { return selection; }
            // Setting an equal value is ignored, so the event fires only on a real change. At Init
            // it fires only if options[0] differs from the field's default value.
            private set
            {
                if (value == selection) return;
                selection = value;
                OnSelectionChanged();
            }
        }

        public void Init()
        {
            ChangeButton.onClick.AddListener(OnChangeButtonClicked);
            if (RangeIcons != null)
            {
                for (int i = 0; i < RangeIcons.Length; i++)
                {
                    RangeIcons[i].gameObject.SetActive(false);
                }
            }

            SetSelectedIndex(0);
        }

        public void OnChangeButtonClicked()
        {
            // Wraps around: from index 2 (None), the next click goes back to 0 (Land).
            SetSelectedIndex((selectedIndex + 1) % options.Length);
        }

        private void OnSelectionChanged()
        {
            Action<ShootingRangeType> handler = SelectionChanged;
            if (handler != null)
                handler(selection);
        }

        private void SetSelectedIndex(int newSelectedIndex)
        {
            if (RangeIcons != null && RangeIcons.Length > 0)
            {
                // There may be fewer icons and toggles than options. Indexes past their ends are
                // skipped, while the selection itself still advances.
                if (selectedIndex < RangeIcons.Length)
                    RangeIcons[selectedIndex].gameObject.SetActive(false);
                if (newSelectedIndex < RangeIcons.Length)
                    RangeIcons[newSelectedIndex].gameObject.SetActive(true);
            }

            selectedIndex = newSelectedIndex;
            if (selectedIndex < OptionToggles.Length)
            {
                OptionToggles[selectedIndex].isOn = true;
            }
            Selection = options[selectedIndex];
        }
    }
}
