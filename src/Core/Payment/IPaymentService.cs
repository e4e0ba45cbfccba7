/*
 * Public payment API. Init, with an optional bool callback, and GetProductInfos, BuyPackage and
 * CheckForUnfinishedTransactions start work. Results come back through the product-info and
 * purchase events, each paired with a failure event that carries a PaymentErrorVO.
 */
using System;

namespace Core.Payment
{
	public interface IPaymentService
	{
		event Action<IGamePaymentPackage[]> OnProductInfosReceived;

		event Action<PaymentErrorVO> OnProductInfosFailed;

		event Action<string> OnPurchaseSuccess;

		event Action<PaymentErrorVO> OnPurchaseFailed;

		bool IsInitialized { get; }

		string ActiveStoreId { get; }

		bool CheckForUnfinishedTransactionsOnInit { get; set; }

		void Init();

		void Init(Action<bool> customGameInitCallback);

		/// <summary>
		/// Marked Obsolete here, though IPaymentServiceInternal declares the same method without
		/// the attribute.
		/// </summary>
		[Obsolete]
		void GetProductInfosFromStoreBackend(IGamePaymentPackage[] packages);

		void BuyPackage(IGamePaymentPackage package);

		void CheckForUnfinishedTransactions();

		bool IsAccountValid { get; }

		void GetProductInfos();

		/// <summary>
		/// The player's identity (PING JSON) the purchases are made for.
		/// </summary>
		void SetUserPing(string ping);
	}
}
