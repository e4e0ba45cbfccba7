/*
 * A dialog shown when the player lacks hard currency. It displays the missing amount and forwards
 * its four buttons to caller-supplied actions.
 */
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class MissingHCDialogView : DialogScreenView
    {
        public NumberLocalizer HardCurrencyAmount;
        public Button BtnBack;
        public Button BtnHelp;
        public Button BtnCancel;
        public Button BtnBuyHardCurrency;

        public void InitDialog(long missingHardCurrency)
        {
            // The amount is only displayed through the number localizer; the dialog keeps no copy
            // of it.
            HardCurrencyAmount.Value = missingHardCurrency;
        }

        public void SetCallbacks(UnityAction OnBack, UnityAction OnHelp, UnityAction OnCancel, UnityAction OnBuyHardCurrency)
        {
            // Listeners are added, not replaced, so calling this again adds a second handler to
            // every button.
            BtnHelp.onClick.AddListener(OnHelp);
            BtnBack.onClick.AddListener(OnBack);
            BtnCancel.onClick.AddListener(OnCancel);
            BtnBuyHardCurrency.onClick.AddListener(OnBuyHardCurrency);
        }
    }
}
