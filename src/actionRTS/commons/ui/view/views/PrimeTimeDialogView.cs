/*
 * Fills the prime time dialog from its model and the player name, and counts the time left down
 * every frame against an end time fixed when the properties are set. A null model falls back to
 * the public title, a 0% bonus and no time left.
 */
using System;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.model.PrimeTime;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using Core.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    /// <summary>
    /// Announces a prime time: the bonus on hard currency purchases and the time left, counting
    /// down while the dialog is open.
    /// </summary>
    public class PrimeTimeDialogView : DialogScreenView
    {
        public Button CloseButton;
        public Button ShopButton;
        public TextLocalizer Header;
        public Text PrimeTimePercentage;
        public Text PrimeTimeTimeRemaining;

        private float endTime;

        public void SetCallbacks(Action onClose, Action onShop)
        {
            CloseButton.onClick.AddListener(() => onClose());
            ShopButton.onClick.AddListener(() => onShop());
        }

        public void SetProperties(PrimeTimeDialogPropertiesVO properties)
        {
            IPrimeTimeModel model = properties.PrimeTimeModel;
            // Private prime times use their own title key; both titles get {PLAYERNAME} replaced,
            // with a null name giving an empty string.
            Header.Text = model != null && model.IsPrivate ? "primeTime_dialog_private_title" : "primeTime_dialog_title";
            Header.AddReplacement("{PLAYERNAME}", properties.PlayerName ?? string.Empty);
            PrimeTimePercentage.text = (model != null ? model.BonusPremium : 0) + "%";
            // Example: set at realtime 50 with 90 seconds left, endTime is 140, and at 80 the
            // dialog shows 60 seconds.
            endTime = Time.realtimeSinceStartup + (model != null ? model.RemainingTime : 0);
            ShowRemainingTime();
        }

        public override void Update()
        {
            base.Update();
            ShowRemainingTime();
        }

        private void ShowRemainingTime()
        {
            // Clamped so once past the end it shows 0 instead of a negative duration.
            PrimeTimeTimeRemaining.text = Localize.Duration(Mathf.Max(0f, endTime - Time.realtimeSinceStartup));
        }
    }
}
