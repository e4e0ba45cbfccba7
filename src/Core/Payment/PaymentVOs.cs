namespace Core.Payment
{
	/// <summary>
	/// A failed payment step: the store's or server's error code and a readable description.
	/// </summary>
	public class PaymentErrorVO
	{
		public PaymentErrorVO(int errorCode, string description)
		{
			ErrorCode = errorCode;
			Description = description;
		}

		public int ErrorCode { get; private set; }

		public string Description { get; private set; }

		public override string ToString()
		{
			return "PaymentError " + ErrorCode + ": " + Description;
		}
	}

	/// <summary>
	/// A store transaction the server still lists as open (paid but not finished on the device).
	/// </summary>
	public class OpenTransactionVO
	{
		public OpenTransactionVO(string transactionId)
		{
			TransactionId = transactionId;
		}

		public string TransactionId { get; private set; }
	}

	/// <summary>
	/// What the device store reports about a product.
	/// </summary>
	public class ShopData : IShopData
	{
		public ShopData(string priceAsString, string title, string description, string currency)
		{
			PriceAsString = priceAsString;
			Title = title;
			Description = description;
			Currency = currency;
		}

		public string PriceAsString { get; private set; }

		public string Title { get; private set; }

		public string Description { get; private set; }

		public string Currency { get; private set; }
	}
}
