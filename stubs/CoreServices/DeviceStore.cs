// Stand-in for the device's billing store (Google Play / Amazon / App Store in-app billing behind
// the core payment module). It answers unpaid: product queries return the server's list prices,
// and every purchase comes back cancelled by the user. Only a test's own call of
// DeviceStore.TestPurchaseHook can make a purchase go through (with a receipt of its choosing).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Core.Payment
{
	public class DeviceStore : IPaymentShop
	{
		/// <summary>Error code the Android store reports for a purchase the user cancelled.</summary>
		public const int UserCancelled = -1005;

		/// <summary>
		/// Test hook: when set, a purchase asks it for a receipt; a non-null receipt makes the
		/// purchase succeed in the store (the server still has to verify it). Never set by the game.
		/// </summary>
		public static Func<IPaymentPackage, string> TestPurchaseHook;

		private class Purchase
		{
			public string ProductId;
			public string TransactionId;
			public string Receipt;
			public bool Verified;
		}

		private readonly List<Purchase> open = new List<Purchase>();

		public event Action<IPaymentPackage[]> OnProductInfosReceived;
		public event Action<PaymentErrorVO> OnProductInfosFailed;
		public event Action<string> OnPurchaseSuccess;
		public event Action<PaymentErrorVO> OnPurchaseFailed;
		public event Action<string> OnFinishTransaction;
		public event Action<string> OnVerifyPaymentReceipt;

		public bool GetOTLAfterStartup { get { return true; } }
		public bool RequiresPackages { get { return true; } }
		public bool CanHavePendingPayments { get { return true; } }
		public bool NeedsOrderId { get { return false; } }
		public bool IsAccountValid { get { return true; } }
		public string LastOrderId { get; private set; }

		public string StoreId
		{
			get
			{
				if (Application.platform == RuntimePlatform.IPhonePlayer)
					return "itunes";
				return CorePaymentSettings.Instance.AndroidPlatform == AndroidPlatform.Amazon ? "amazon" : PaymentShopGooglePlay.Id;
			}
		}

		public void Init(Action<bool> initializeComplete)
		{
			if (initializeComplete != null)
				initializeComplete(true);
		}

		/// <summary>
		/// Reports each package the server gave a price for, priced as the server listed it.
		/// </summary>
		public void GetProductInfoFromStoreBackend(string[] ids, IPaymentPackage[] packages)
		{
			List<IPaymentPackage> known = new List<IPaymentPackage>();
			foreach (IPaymentPackage package in packages)
			{
				GamePaymentPackage listed = package as GamePaymentPackage;
				if (listed == null || string.IsNullOrEmpty(listed.Currency) || Array.IndexOf(ids, listed.ProductIdentifier) < 0)
					continue;
				listed.ShopData = new ShopData(listed.Price + " " + listed.Currency, listed.ProductIdentifier, "", listed.Currency);
				known.Add(listed);
			}
			if (known.Count == 0 && packages.Length > 0)
			{
				if (OnProductInfosFailed != null)
					OnProductInfosFailed(new PaymentErrorVO(-1, "Store knows none of the requested products"));
				return;
			}
			if (OnProductInfosReceived != null)
				OnProductInfosReceived(known.ToArray());
		}

		public void BuyPackage(IPaymentPackage package)
		{
			string receipt = TestPurchaseHook != null ? TestPurchaseHook(package) : null;
			if (receipt == null)
			{
				if (OnPurchaseFailed != null)
					OnPurchaseFailed(new PaymentErrorVO(UserCancelled, "Purchase of " + package.ProductIdentifier + " cancelled"));
				return;
			}
			Purchase purchase = new Purchase { ProductId = package.ProductIdentifier, TransactionId = Guid.NewGuid().ToString("N"), Receipt = receipt };
			open.Add(purchase);
			if (OnVerifyPaymentReceipt != null)
				OnVerifyPaymentReceipt(receipt);
		}

		/// <summary>
		/// The server accepted the receipt of the oldest unverified purchase: it succeeds and its
		/// transaction is finished.
		/// </summary>
		public void PaymentVerificationSuccess()
		{
			Purchase purchase = open.Find(p => !p.Verified);
			if (purchase == null)
				return;
			purchase.Verified = true;
			open.Remove(purchase);
			if (OnPurchaseSuccess != null)
				OnPurchaseSuccess(purchase.ProductId);
			if (OnFinishTransaction != null)
				OnFinishTransaction(purchase.TransactionId);
		}

		public void CloseOpenTransactions(OpenTransactionVO[] openTransaction)
		{
			foreach (OpenTransactionVO transaction in openTransaction)
			{
				open.RemoveAll(p => p.TransactionId == transaction.TransactionId);
				if (OnFinishTransaction != null)
					OnFinishTransaction(transaction.TransactionId);
			}
		}

		/// <summary>
		/// Offers the receipts of purchases still waiting for verification again.
		/// </summary>
		public void GetPendingPayments()
		{
			foreach (Purchase purchase in open.ToArray())
				if (!purchase.Verified && OnVerifyPaymentReceipt != null)
					OnVerifyPaymentReceipt(purchase.Receipt);
		}

		public void OrderIDReceived(string orderId)
		{
			LastOrderId = orderId;
		}

		public void Dispose()
		{
			open.Clear();
		}
	}
}
