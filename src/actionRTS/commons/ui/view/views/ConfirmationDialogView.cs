/*
 * Fills the dialog from a ConfirmationDialogPropertiesVO and keeps that VO so the close button can
 * later run its CloseButtonAction. Each SetProperties call first returns all pooled descriptions
 * and buttons, then takes one per entry, so the dialog can be refilled any number of times. Every
 * button click, and the close button, runs its own action first and then OnCloseButtonClicked from
 * the base view.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    /// <summary>
    /// Generic confirmation: a title, description lines and a row of buttons. A button runs its
    /// action and closes the dialog; red buttons use the red template.
    /// </summary>
    public class ConfirmationDialogView : DialogScreenView
    {
        public TextLocalizer Title;
        public GameObjectPool DescriptionPool = new GameObjectPool();
        public GameObjectPool ButtonPool = new GameObjectPool();
        public GameObjectPool RedButtonPool = new GameObjectPool();
        public Button CloseButton;
        public GameObject HardCurrencyCost;
        public Text HardCurrencyCostText;

        /// <summary>
        /// Only OnCloseClicked reads this. It is null until the first SetProperties, and while it
        /// is null, closing runs no extra action.
        /// </summary>
        private ConfirmationDialogPropertiesVO properties;

        protected override void Awake()
        {
            base.Awake();
            if (CloseButton != null)
            {
                CloseButton.onClick.AddListener(OnCloseClicked);
            }
        }

        public void SetProperties(ConfirmationDialogPropertiesVO newProperties)
        {
            properties = newProperties;
            Title.Text = newProperties.Title;

            DescriptionPool.ReturnAll();
            foreach (TextLocalizeVO description in newProperties.Descriptions)
            {
                DescriptionPool.Get<TextLocalizer>().LoadFromVO(description);
            }

            ButtonPool.ReturnAll();
            // Both pools are emptied because a button can switch between red and normal from one
            // fill to the next.
            RedButtonPool.ReturnAll();
            foreach (ConfirmationButtonVO buttonVO in newProperties.Buttons)
            {
                Button button = (buttonVO.IsRed ? RedButtonPool : ButtonPool).Get<Button>();
                TextLocalizer label = button.GetComponentInChildren<TextLocalizer>();
                if (label != null)
                {
                    label.Text = buttonVO.Text;
                }
                // Copied into a local so each listener captures its own VO.
                ConfirmationButtonVO clicked = buttonVO;
                // Pooled buttons keep the listeners from earlier fills. Removing them stops a tap
                // from also running old actions.
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(() => OnButtonClicked(clicked));
            }

            if (CloseButton != null)
            {
                CloseButton.gameObject.SetActive(newProperties.ShowCloseButton);
            }
            if (HardCurrencyCost != null)
            {
                HardCurrencyCost.SetActive(newProperties.ShowHardCurrencyCost);
            }
            if (HardCurrencyCostText != null)
            {
                // The cost text is written even when it is hidden, so it is already correct when
                // later shown.
                HardCurrencyCostText.text = newProperties.HardCurrencyCost.ToString();
            }
        }

        private void OnButtonClicked(ConfirmationButtonVO buttonVO)
        {
            if (buttonVO.OnClick != null)
            {
                buttonVO.OnClick();
            }
            // Closing follows every button, whether its VO has an action or not.
            OnCloseButtonClicked();
        }

        private void OnCloseClicked()
        {
            if (properties != null && properties.CloseButtonAction != null)
            {
                properties.CloseButtonAction();
            }
            OnCloseButtonClicked();
        }
    }
}
