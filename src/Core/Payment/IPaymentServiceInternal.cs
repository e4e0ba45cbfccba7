/*
 * Internal side of the payment service. Its events ask outside code to verify a purchase, finish a
 * transaction, or request OTL and PPL data. Its methods take back open transactions, verification
 * results, order ids, pause state and package lists.
 */
using System;

namespace Core.Payment
{
	public interface IPaymentServiceInternal
	{
		event Action<string, string> OnVerifyPurchase;

		event Action<string, string> OnFinishTransaction;

		event Action<string> OnRequestOTL;

		event Action<string> OnRequestPPL;

		void CloseOpenTransactions(OpenTransactionVO[] openTransaction);

		void ReceiptVerifiactionReceived(bool success, int errorCode, string errorMessage);

		void OrderIdReceived(string orderId);

		void Pause(bool pauseStatus);

		void GetProductInfosFromStoreBackend(IGamePaymentPackage[] packages);
	}
}
