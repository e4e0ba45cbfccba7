/*
 * Shows the prime-days dialog and wires two view callbacks: one closes the dialog, the other
 * closes it and opens the hard-currency shop.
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
    public class PrimeDaysDialogMediator : DialogMediator<PrimeDaysDialogView, PrimeDaysDialogPropertiesVO>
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

        protected override void OnPropertiesUpdate(PrimeDaysDialogPropertiesVO newScreenProperties)
        {
            View.SetProperties(newScreenProperties);
        }

        private void OnClose()
        {
            Close();
        }

        /// <summary>
        /// Closes this dialog before dispatching the shop request, tagging it with the
        /// missing-resources click source.
        /// </summary>
        private void OnShop()
        {
            Close();
            OpenShopDialogSignal.Dispatch(ClickSourceIdConstants.MissingResources, ShopTypeEnum.HardCurrencyShop);
        }
    }
}
