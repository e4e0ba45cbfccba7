/*
 * Runs in-app purchases between the device store, the game server and the game. Init starts the
 * shop once, GetProductInfos sends a PPL request, and OnServerMessage routes the server's answers
 * by command number. The parsed package list goes straight to the game, or first to the store for
 * prices, whose answer OnStoreProductInfos merges back through the shared requestedPackages array.
 * Store receipts go to the server (VPP) and its verdict back to the shop, finished store
 * transactions are reported (FTA), and transactions listed as open (OTL) are closed in the shop.
 * Every server request fails until SetSocket has supplied a connected socket.
 */
using System;
using System.Collections.Generic;
using Com.Quabeto.Core.Protocol.Payment.Mobile;
using Com.Quabeto.Core.Protocol.Player;
using Core.Logging;
using Core.Net;
using SilentOrbit.ProtocolBuffers;

namespace Core.Payment
{
	/// <summary>
	/// In-app purchases: the package list comes from the game server (PPL), prices and purchases
	/// from the device store (IPaymentShop), and every store receipt is verified by the server
	/// (VPP) before the purchase counts. Finished store transactions are reported to the server
	/// (FTA), and transactions the server still lists as open (OTL) are closed in the store.
	/// Server requests go through the game socket; answers come back on the same command.
	/// </summary>
	public class PaymentService : IPaymentService, IPaymentServiceInternal
	{
		/// <summary>
		/// Negative codes this service reports itself in PaymentErrorVO; server and store failures
		/// carry the codes they send.
		/// </summary>
		public const int ErrorNotInitialized = -2;
		public const int ErrorNoConnection = -3;
		public const int ErrorBadPackageList = -4;

		private static readonly ICoreLogger Logger = CoreLoggerFactory.GetLogger<PaymentService>();

		private readonly IPaymentShop shop;
		private ISocketService socket;
		/// <summary>
		/// The packages last handed to the store for prices; OnStoreProductInfos matches the
		/// store's answer against this array, so a store answer before any request yields an empty
		/// list.
		/// </summary>
		private IGamePaymentPackage[] requestedPackages = new IGamePaymentPackage[0];
		/// <summary>
		/// True while shop.Init has not called back yet; a second Init in that time returns without
		/// ever calling its own callback.
		/// </summary>
		private bool initializing;
		/// <summary>
		/// Only Update drains this queue, so without the module forwarding Update these failure
		/// reports never reach the game.
		/// </summary>
		private readonly Queue<Action> deferred = new Queue<Action>();

		/// <summary>
		/// The shop events are subscribed once for the service's lifetime; purchase success is
		/// passed through directly, while every failure goes through Raise and is logged as well.
		/// </summary>
		public PaymentService(IPaymentShop shop)
		{
			this.shop = shop;
			NetworkSettings = new NetworkSettings();
			CheckForUnfinishedTransactionsOnInit = true;
			shop.OnProductInfosReceived += OnStoreProductInfos;
			shop.OnProductInfosFailed += error => Raise(OnProductInfosFailed, error);
			shop.OnPurchaseSuccess += productId => { if (OnPurchaseSuccess != null) OnPurchaseSuccess(productId); };
			shop.OnPurchaseFailed += error => Raise(OnPurchaseFailed, error);
			shop.OnVerifyPaymentReceipt += OnStoreReceipt;
			shop.OnFinishTransaction += OnStoreTransactionFinished;
		}

		public event Action<IGamePaymentPackage[]> OnProductInfosReceived;

		public event Action<PaymentErrorVO> OnProductInfosFailed;

		public event Action<string> OnPurchaseSuccess;

		public event Action<PaymentErrorVO> OnPurchaseFailed;

		public event Action<string, string> OnVerifyPurchase;

		public event Action<string, string> OnFinishTransaction;

		public event Action<string> OnRequestOTL;

		public event Action<string> OnRequestPPL;

		public NetworkSettings NetworkSettings { get; set; }

		public string UserPing { get; private set; }

		/// <summary>
		/// Set only by the shop's Init callback, to its success flag, so a failed start leaves it
		/// false and lets Init run again.
		/// </summary>
		public bool IsInitialized { get; private set; }

		public string ActiveStoreId
		{
			get { return shop.StoreId; }
		}

		public bool IsAccountValid
		{
			get { return shop.IsAccountValid; }
		}

		public bool CheckForUnfinishedTransactionsOnInit { get; set; }

		/// <summary>
		/// The game socket the server requests go through; its answers are picked up here.
		/// </summary>
		public void SetSocket(ISocketService socketService)
		{
			// The handler is removed from the old socket first so answers are not handled twice;
			// passing null only detaches, which Dispose relies on.
			if (socket != null)
				socket.OnMessageReceivedHandler -= OnServerMessage;
			socket = socketService;
			if (socket != null)
				socket.OnMessageReceivedHandler += OnServerMessage;
		}

		public void SetUserPing(string ping)
		{
			UserPing = ping;
		}

		public void Init()
		{
			Init(null);
		}

		/// <summary>
		/// Starts the store; the callback gets whether purchases are possible (store up and a
		/// valid store account).
		/// </summary>
		public void Init(Action<bool> customGameInitCallback)
		{
			// After a successful start the callback is answered at once with the account state;
			// during a start in progress it is dropped.
			if (IsInitialized || initializing)
			{
				if (IsInitialized && customGameInitCallback != null)
					customGameInitCallback(shop.IsAccountValid);
				return;
			}
			initializing = true;
			shop.Init(success =>
			{
				initializing = false;
				IsInitialized = success;
				Logger.Info("Store " + shop.StoreId + " initialized: " + success);
				// The open transaction check needs both the game's flag and the shop's own
				// GetOTLAfterStartup.
				if (success && CheckForUnfinishedTransactionsOnInit && shop.GetOTLAfterStartup)
					CheckForUnfinishedTransactions();
				if (success && shop.CanHavePendingPayments)
					shop.GetPendingPayments();
				// The game hears true only when the store started and the account can buy.
				if (customGameInitCallback != null)
					customGameInitCallback(success && shop.IsAccountValid);
			});
		}

		/// <summary>
		/// Asks the server for the package list; OnProductInfosReceived follows once the store has
		/// added its prices, OnProductInfosFailed on any error.
		/// </summary>
		public void GetProductInfos()
		{
			// Failures found here are reported on the next frame, like answers that come later.
			if (!IsInitialized)
			{
				deferred.Enqueue(() => Raise(OnProductInfosFailed, new PaymentErrorVO(ErrorNotInitialized, "Payment service not initialized")));
				return;
			}
			// The hook fires before sending, so it is raised even when the request then fails for
			// lack of connection.
			if (OnRequestPPL != null)
				OnRequestPPL(ActiveStoreId);
			PaymentPackageListRequestMsg request = new PaymentPackageListRequestMsg { Store = ActiveStoreId, PackageName = NetworkSettings.PPLPackageName };
			// SendToServer returns false when there is no socket or it is not connected.
			if (!SendToServer(NetworkSettings.PPL, request))
				deferred.Enqueue(() => Raise(OnProductInfosFailed, new PaymentErrorVO(ErrorNoConnection, "No server connection for the package list")));
		}

		[Obsolete]
		public void GetProductInfosFromStoreBackend(IGamePaymentPackage[] packages)
		{
			// Ids are deduplicated keeping first order, so packages [a, b, a] ask the store for
			// [a, b] while all three stay in requestedPackages and both a packages get the store's
			// data.
			requestedPackages = packages;
			List<string> ids = new List<string>();
			foreach (IGamePaymentPackage package in packages)
				if (!ids.Contains(package.ProductIdentifier))
					ids.Add(package.ProductIdentifier);
			shop.GetProductInfoFromStoreBackend(ids.ToArray(), packages);
		}

		public void BuyPackage(IGamePaymentPackage package)
		{
			// Unlike GetProductInfos, this failure is raised during the call itself.
			if (!IsInitialized)
			{
				Raise(OnPurchaseFailed, new PaymentErrorVO(ErrorNotInitialized, "Payment service not initialized"));
				return;
			}
			Logger.Info("Buying " + package.ProductIdentifier + " in " + ActiveStoreId);
			shop.BuyPackage(package);
		}

		public void CheckForUnfinishedTransactions()
		{
			if (OnRequestOTL != null)
				OnRequestOTL(ActiveStoreId);
			// A missing connection is only logged; no event tells the game.
			if (!SendToServer(NetworkSettings.OTL, new OpenTransactionListRequestMsg { Store = ActiveStoreId }))
				Logger.Warn("Open transaction list not requested: no server connection");
		}

		public void CloseOpenTransactions(OpenTransactionVO[] openTransaction)
		{
			// An empty list never reaches the shop.
			if (openTransaction.Length > 0)
				shop.CloseOpenTransactions(openTransaction);
		}

		public void ReceiptVerifiactionReceived(bool success, int errorCode, string errorMessage)
		{
			// Success lets the shop complete the purchase; a failure passes the server's code on
			// to the game.
			if (success)
				shop.PaymentVerificationSuccess();
			else
				Raise(OnPurchaseFailed, new PaymentErrorVO(errorCode, "Receipt not verified: " + errorMessage));
		}

		public void OrderIdReceived(string orderId)
		{
			shop.OrderIDReceived(orderId);
		}

		/// <summary>
		/// On returning to the foreground, purchases the store finished meanwhile are collected.
		/// </summary>
		public void Pause(bool pauseStatus)
		{
			// Only the return to the foreground (pauseStatus false) triggers the pending payment
			// lookup.
			if (!pauseStatus && IsInitialized && shop.CanHavePendingPayments)
				shop.GetPendingPayments();
		}

		/// <summary>
		/// Gives IPaymentServiceInternal callers the store lookup without calling the Obsolete
		/// member themselves.
		/// </summary>
		void IPaymentServiceInternal.GetProductInfosFromStoreBackend(IGamePaymentPackage[] packages)
		{
#pragma warning disable 612
			GetProductInfosFromStoreBackend(packages);
#pragma warning restore 612
		}

		/// <summary>
		/// Called every frame: reports the failures noticed since the last frame.
		/// </summary>
		public void Update()
		{
			// Runs the queued reports in the order they were added.
			while (deferred.Count > 0)
				deferred.Dequeue()();
		}

		public void Dispose()
		{
			// Detaching first means socket messages arriving later never reach the disposed shop.
			SetSocket(null);
			shop.Dispose();
		}

		/// <summary>
		/// Receives every socket message but acts only on the four configured command numbers; if
		/// two settings share a number, the first branch in PPL, VPP, OTL, FTA order wins.
		/// </summary>
		private void OnServerMessage(BinaryServerCommand cmd)
		{
			try
			{
				if (cmd.CommandID == NetworkSettings.PPL)
					OnPackageList(PaymentPackageListResponseMsg.Deserialize(cmd.Payload));
				else if (cmd.CommandID == NetworkSettings.VPP)
				{
					VerifyPaymentReceiptResponseMsg response = VerifyPaymentReceiptResponseMsg.Deserialize(cmd.Payload);
					// ResponseCode 0 means verified; any other value is both the failure flag and
					// the error code reported.
					ReceiptVerifiactionReceived(response.ResponseCode == 0, response.ResponseCode, response.PHPResponse);
				}
				else if (cmd.CommandID == NetworkSettings.OTL)
				{
					List<OpenTransactionVO> open = new List<OpenTransactionVO>();
					foreach (string transaction in OpenTransactionListResponseMsg.Deserialize(cmd.Payload).Transactions)
						open.Add(new OpenTransactionVO(transaction));
					CloseOpenTransactions(open.ToArray());
				}
				else if (cmd.CommandID == NetworkSettings.FTA)
					Logger.Debug("Server confirmed a finished transaction");
			}
			catch (Exception e)
			{
				// Exceptions thrown by game handlers called from these branches land here too,
				// logged as a bad answer and not passed on to the socket.
				Logger.Error("Bad payment answer on command " + cmd.CommandID, e);
			}
		}

		private void OnPackageList(PaymentPackageListResponseMsg response)
		{
			// The server's own error code reaches the game unchanged.
			if (response.ErrorCode != 0)
			{
				Raise(OnProductInfosFailed, new PaymentErrorVO(response.ErrorCode, "Server refused the package list"));
				return;
			}
			// A fresh parser is created for each answer; a missing parser type is reported as
			// ErrorBadPackageList, the same as unreadable JSON.
			IPplParser parser = NetworkSettings.CreateParser();
			IGamePaymentPackage[] packages;
			try
			{
				if (parser == null)
					throw new InvalidOperationException("No package list parser configured");
				// A missing JSON string counts as an empty list, giving zero packages rather than
				// an error.
				packages = parser.Parse(response.PackageListJson ?? "[]");
			}
			catch (Exception e)
			{
				Raise(OnProductInfosFailed, new PaymentErrorVO(ErrorBadPackageList, "Package list unreadable: " + e.Message));
				return;
			}
			// Stores that need the packages get them first and the game hears from
			// OnStoreProductInfos with only the sellable ones; otherwise the game gets the parsed
			// list without store data.
			if (shop.RequiresPackages)
			{
#pragma warning disable 612
				GetProductInfosFromStoreBackend(packages);
#pragma warning restore 612
			}
			else if (OnProductInfosReceived != null)
				OnProductInfosReceived(packages);
		}

		/// <summary>
		/// The store answered with its data; packages the store does not sell are left out.
		/// </summary>
		private void OnStoreProductInfos(IPaymentPackage[] storePackages)
		{
			// Null entries and entries without store data are skipped; for a repeated id the last
			// entry wins.
			Dictionary<string, IShopData> byId = new Dictionary<string, IShopData>();
			foreach (IPaymentPackage storePackage in storePackages)
				if (storePackage != null && storePackage.ShopData != null)
					byId[storePackage.ProductIdentifier] = storePackage.ShopData;

			List<IGamePaymentPackage> sellable = new List<IGamePaymentPackage>();
			// Walking requestedPackages keeps the package list's order and drops every package the
			// store did not return.
			foreach (IGamePaymentPackage package in requestedPackages)
			{
				IShopData data;
				if (!byId.TryGetValue(package.ProductIdentifier, out data))
					continue;
				package.ShopData = data;
				IShopData original;
				// An already set original is kept; otherwise the store data of
				// ProductIdentifierOriginal is used, falling back to the package's own data, and a
				// null original id is swapped for an empty key because Dictionary.TryGetValue
				// throws on null.
				if (package.ShopDataOriginal == null)
					package.ShopDataOriginal = byId.TryGetValue(package.ProductIdentifierOriginal ?? "", out original) ? original : data;
				sellable.Add(package);
			}
			if (OnProductInfosReceived != null)
				OnProductInfosReceived(sellable.ToArray());
		}

		private void OnStoreReceipt(string receipt)
		{
			if (OnVerifyPurchase != null)
				OnVerifyPurchase(ActiveStoreId, receipt);
			// Without a connection the purchase is reported as failed, since the receipt cannot be
			// verified.
			if (!SendToServer(NetworkSettings.VPP, new VerifyPaymentReceiptRequestMsg { Store = ActiveStoreId, Receipt = receipt }))
				Raise(OnPurchaseFailed, new PaymentErrorVO(ErrorNoConnection, "No server connection to verify the purchase"));
		}

		private void OnStoreTransactionFinished(string transactionId)
		{
			if (OnFinishTransaction != null)
				OnFinishTransaction(ActiveStoreId, transactionId);
			// A missing connection here is only logged; the game is not told.
			if (!SendToServer(NetworkSettings.FTA, new FinishTransactionRequestMsg { Store = ActiveStoreId, TransactionId = transactionId }))
				Logger.Warn("Finished transaction " + transactionId + " not reported: no server connection");
		}

		private bool SendToServer(int command, IProtoBuf message)
		{
			// True only means the message was handed to the socket, not that the server answered.
			if (socket == null || socket.status != NetworkStatus.CONNECTED)
				return false;
			socket.Send(new BinaryServerCommand(command, message.ToBytes()));
			return true;
		}

		private static void Raise(Action<PaymentErrorVO> handler, PaymentErrorVO error)
		{
			// Every error is logged, even when no handler is subscribed.
			Logger.Warn(error);
			if (handler != null)
				handler(error);
		}
	}
}
