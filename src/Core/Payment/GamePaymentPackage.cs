using System;

namespace Core.Payment
{
	/// <summary>
	/// A package of the server's package list (PPL) together with the store's data for it.
	/// Games derive their package type from it and fill extra fields in their parser.
	/// Packages sort by their position in the list.
	/// </summary>
	public class GamePaymentPackage : IGamePaymentPackage, IComparable
	{
		public string ProductIdentifier { get; set; }

		public string ProductIdentifierOriginal { get; set; }

		public IShopData ShopData { get; set; }

		public IShopData ShopDataOriginal { get; set; }

		public int PackagePosition { get; set; }

		/// <summary>
		/// Premium currency granted, and the amount without a running promotion.
		/// </summary>
		public int HardCurrency { get; set; }

		public int HardCurrencyOriginal { get; set; }

		public int BonusInPercent { get; set; }

		/// <summary>
		/// The server's list price (in the currency's smallest unit) and currency code.
		/// </summary>
		public int Price { get; set; }

		public string Currency { get; set; }

		public int CompareTo(object obj)
		{
			IGamePaymentPackage other = obj as IGamePaymentPackage;
			return other == null ? -1 : PackagePosition.CompareTo(other.PackagePosition);
		}

		public override string ToString()
		{
			return ProductIdentifier + " (" + HardCurrency + ")";
		}
	}
}
