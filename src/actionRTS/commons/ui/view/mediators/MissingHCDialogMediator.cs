/*
 * Runs the dialog for a player who lacks hard currency. It shows the missing amount and closes on
 * back or cancel. On buy, it runs the caller's OnBuyHardCurrency callback, if one was given, and
 * then closes itself.
 */
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui.view.mediators;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class MissingHCDialogMediator : DialogMediator<MissingHCDialogView, MissingHCDialogPropertiesVO>
    {
        #region IMediator

        protected override void OnDialogRegister()
        {
            View.SetCallbacks(OnTapBack, OnTapHelp, OnTapCancel, OnTapBuyHardCurrency);
        }

        protected override void OnDialogRemove()
        {

        }
        #endregion

        #region DialogMediator

        protected override void OnPropertiesUpdate(MissingHCDialogPropertiesVO newScreenProperties)
        {
            // Only the missing hard currency amount from the properties reaches the view.
            View.InitDialog(newScreenProperties.MissingHardCurrency);
        }
        #endregion

        private void OnTapBack()
        {
            Close();
        }

        private void OnTapHelp()
        {

        }

        private void OnTapCancel()
        {
            Close();
        }

        private void OnTapBuyHardCurrency()
        {
            // The callback is read from PreviousScreenProperties; if none is set, buying simply
            // closes the dialog.
            if (PreviousScreenProperties.OnBuyHardCurrency != null)
            {
                PreviousScreenProperties.OnBuyHardCurrency();
            }

            Close();
        }
    }
}
