using System;

namespace Core.Payment
{
	/// <summary>
	/// Per-store shop contract. Init reports success as a bool, and GetProductInfoFromStoreBackend
	/// and BuyPackage start requests. Results arrive through events, including
	/// OnVerifyPaymentReceipt and OnFinishTransaction, and answers come back through
	/// PaymentVerificationSuccess, OrderIDReceived and CloseOpenTransactions.
	/// </summary>
	public interface IPaymentShop : IDisposable
	{
		event Action<IPaymentPackage[]> OnProductInfosReceived;

		event Action<PaymentErrorVO> OnProductInfosFailed;

		event Action<string> OnPurchaseSuccess;

		event Action<PaymentErrorVO> OnPurchaseFailed;

		event Action<string> OnFinishTransaction;

		event Action<string> OnVerifyPaymentReceipt;

		void Init(Action<bool> initializeComplete);

		void GetProductInfoFromStoreBackend(string[] ids, IPaymentPackage[] packages);

		void BuyPackage(IPaymentPackage package);

		void CloseOpenTransactions(OpenTransactionVO[] openTransaction);

		void GetPendingPayments();

		void PaymentVerificationSuccess();

		void OrderIDReceived(string orderId);

		/// <summary>
		/// GetOTLAfterStartup, RequiresPackages, CanHavePendingPayments and NeedsOrderId are
		/// read-only flags, so each store answers them itself and callers cannot change them.
		/// </summary>
		bool GetOTLAfterStartup { get; }

		bool RequiresPackages { get; }

		bool CanHavePendingPayments { get; }

		bool NeedsOrderId { get; }

		string StoreId { get; }

		bool IsAccountValid { get; }
	}
}
