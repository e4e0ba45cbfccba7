/*
 * Declares the hard currency shop contract: packages, purchase state flags, currency symbol and a
 * product info request.
 */
using Core.Payment;

namespace com.elroria.actionRTS.contexts.main.controller.services {
    public interface IHardCurrencyShopService {

        bool IsOpeningShopDialog { get; set; }

        string CurrencySymbol { get; }
        bool IsPaymentInProgress { get; }

        IGamePaymentPackage BoughtPackage { get; set; }

        /// <summary>
        /// Set-only, so callers read packages back through GetPackageById.
        /// </summary>
        IGamePaymentPackage[] Packages { set; }

        IGamePaymentPackage GetPackageById(string packageId);

        void Init();

        void GetProductInfoAsync();
    }
}
