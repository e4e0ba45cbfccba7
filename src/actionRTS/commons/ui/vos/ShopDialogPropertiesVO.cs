using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.contexts.main.model.PrimeTime;
using com.elroria.actionRTS.ui.vos;
using Core.Payment;

namespace com.elroria.actionRTS.commons.ui.vos
{
    /// <summary>
    /// Screen properties for the shop dialog: which shop to open, the currency packages and the
    /// item packages per category.
    /// </summary>
    public class ShopDialogPropertiesVO : IScreenPropertiesVO
    {
        public ShopTypeEnum ShopType { get; set; }

        // Gets or sets a value if set to show only the current selected shop. If set to false all available shops will be available to switch to.
        public bool IsOnlyCurrentShopAvailable { get; set; }

        public IGamePaymentPackage[] HardCurrencyPackages { get; set; }

        public IPrimeTimeModel PrimeTimeModel { get; set; }

        public Dictionary<PackageType, List<ItemShopVO>> ItemShopPackageListByCategory { get; set; }
    }
}
