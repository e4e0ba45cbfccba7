/*
 * Holds one purchasable package and exposes it through the core payment interfaces. The
 * constructor fixes the price, currency, bonus, identifiers, hard-currency amounts and custom
 * resources. Shop data and list position stay writable so other code can fill them in later.
 */
using System;

using corePayment = Core.Payment;

namespace com.elroria.actionRTS.payment.vos
{
	public class PaymentPackageVO : IComparable, corePayment.IPaymentPackage, corePayment.IGamePaymentPackage 
	{
		public PaymentPackageVO (
			string productId,
			string originalProductId,
			int hardCurrency,
			int originalHardCurrency,
			int price,
			string currency,
			int bonusInPercent,
			ResourceVO[] customResources)
		{
			ProductIdentifier = productId;
			ProductIdentifierOriginal = originalProductId;
			HardCurrency = hardCurrency;
			HardCurrencyOriginal = originalHardCurrency;
			CustomResources = customResources;
			Price = price;
			Currency = currency;
			BonusInPercent = bonusInPercent;
		}
		
		public int Price { get; private set; }
		public string Currency { get; private set; }
		public int BonusInPercent { get; private set; }
		public string ProductIdentifier { get; private set; }
		public int HardCurrency { get; private set; }
		public corePayment.IShopData ShopData { get; set; }
		
		public string ProductIdentifierOriginal { get; private set; }
		public int HardCurrencyOriginal { get; private set; }
		public corePayment.IShopData ShopDataOriginal { get; set; }

		/// <summary>
		/// Index of the package in the server's package list.
		/// </summary>
		public int PackagePosition { get; set; }
		
		public ResourceVO[] CustomResources { get; private set; }
		
		/// <summary>
		/// Orders packages by HardCurrency ascending, so a package with 100 sorts before one with
		/// 500 because 100.CompareTo(500) is negative.
		/// </summary>
		public int CompareTo (object obj)
		{
			return HardCurrency.CompareTo ((obj as PaymentPackageVO).HardCurrency);
		}
	}
}
