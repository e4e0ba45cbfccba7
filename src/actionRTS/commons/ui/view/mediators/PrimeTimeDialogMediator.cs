/*
 * Shows the prime-time dialog with two view callbacks: one closes it, the other closes it and
 * opens the hard-currency shop.
 */
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.utils.tracking.constants;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.ui.view.mediators;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class PrimeTimeDialogMediator : DialogMediator<PrimeTimeDialogView, PrimeTimeDialogPropertiesVO>
    {

        #region Injects

        [Inject]
        public OpenShopDialogSignal OpenShopDialogSignal { get; set; }

        #endregion

        protected override void OnDialogRegister()
        {
            View.SetCallbacks(OnClose, OnShop);
        }

        protected override void OnDialogRemove()
        {
        }

        protected override void OnPropertiesUpdate(PrimeTimeDialogPropertiesVO newScreenProperties)
        {
            View.SetProperties(newScreenProperties);
        }

        private void OnClose()
        {
            Close();
        }

        /// <summary>
        /// Closes first, then requests the hard-currency shop under the missing-resources click
        /// source.
        /// </summary>
        private void OnShop()
        {
            Close();
            OpenShopDialogSignal.Dispatch(ClickSourceIdConstants.MissingResources, ShopTypeEnum.HardCurrencyShop);
        }
    }
}
