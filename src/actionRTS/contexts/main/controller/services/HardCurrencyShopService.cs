/*
 * Fetches in-app purchase package details from a payment service found through Core.Modularity. It
 * reports the outcome through GetPaymentPackageListConfirmSignal, either with the package list or
 * with null and an error. All shop state lives in the injected PaymentProcessModel: packages,
 * currency symbol, bought package and the dialog flag. This service only reads and writes that
 * state. A request starts a coroutine timeout alongside the service call. A success or failure
 * callback stops the timeout; if the timeout fires first, it reports an error through the same
 * failure path, which also logs to Splunk.
 */
using System;
using System.Collections;
using Core.Payment;
using com.elroria.actionRTS.contexts.main.models;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.externalLogging;
using com.elroria.externalLogging.vos;
using com.elroria.ggLog;
using com.elroria.actionRTS.utils.services;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.controller.services
{
	public class HardCurrencyShopService : IHardCurrencyShopService
	{		
		[Inject]
		public PaymentProcessModel PaymentProcessModel { get; set; }

		[Inject]
		public GetPaymentPackageListConfirmSignal GetPaymentPackageListConfirmSignal { get; set; }

		[Inject]
		public IRoutineRunner RoutineRunner { get; set; }

		private Coroutine _getInfoTimeout;
		/// <summary>
		/// Seconds GetProductInfoAsync waits for the payment service before GetProductInfoTimeout
		/// reports a failure.
		/// </summary>
		private float _getInfoTimeoutInSeconds = 6f;

		public bool IsOpeningShopDialog
		{
			get { return PaymentProcessModel.IsOpeningShopDialog; }
			set { PaymentProcessModel.IsOpeningShopDialog = value; }
		}

        private IPaymentService PaymentService { get; set; }
        public string CurrencySymbol { get { return PaymentProcessModel.CurrencySymbol; } }
        /// <summary>
        /// Holding a bought package is what marks a payment as in progress, so setting
        /// BoughtPackage to null ends that state.
        /// </summary>
        public bool IsPaymentInProgress { get { return BoughtPackage != null; } }

        public IGamePaymentPackage BoughtPackage
		{
            get { return PaymentProcessModel.BoughtPackage; }
            set { PaymentProcessModel.BoughtPackage = value; }
		}

		/// <summary>
		/// Write-only; storing a new list also refreshes the stored currency symbol from that list.
		/// </summary>
		public IGamePaymentPackage[] Packages
		{
			set
            {
                PaymentProcessModel.Packages = value;
                UpdateCurrencyInformation();
            }
		}

        /// <summary>
        /// Loads the currency symbol and stores it
        /// </summary>
        private void UpdateCurrencyInformation()
        {
            // The currency is read from the package at index 1. With zero or one package, or when
            // that entry is not a GamePaymentPackage, the previously stored symbol is kept.
            if(PaymentProcessModel.Packages.Length <= 1)
            {
                return;
            }

            var gamePaymentPackage = PaymentProcessModel.Packages[1] as GamePaymentPackage;

            if(gamePaymentPackage == null)
            {
                return;
            }

            PaymentProcessModel.CurrencySymbol = gamePaymentPackage.ShopData.Currency;
        }

		/// <summary>
		/// Returns the package by id.
		/// </summary>
		/// <returns>The package by identifier.</returns>
		/// <param name="packageId">Package identifier.</param>
		public IGamePaymentPackage GetPackageById(string packageId)
		{
            IGamePaymentPackage[] packages = PaymentProcessModel.Packages;
			int packageCount = packages.Length;
			IGamePaymentPackage foundPackage = null;
			// Linear scan that returns the first package whose ProductIdentifier equals packageId,
			// or null when none matches.
			for (int i = 0; i < packageCount; i++)
			{
				if (packages[i].ProductIdentifier == packageId)
				{
					foundPackage = packages[i];
					break;
				}
			}
			return foundPackage;
		}


		public void Init()
		{
			PaymentService = Core.Modularity.Modularity.GetService<IPaymentService>();

            // When no payment service is registered, nothing is subscribed, and
            // GetProductInfoAsync later reports the not-initialized error.
            if(PaymentService != null)
            {
                PaymentService.OnProductInfosFailed += OnProductInfosFailed;
                PaymentService.OnProductInfosReceived += OnProductInfosReceived;
            }
		}

        public void GetProductInfoAsync()
        {
            // Init runs here only while PaymentService is null, so this path attaches the
            // callbacks once.
            if (PaymentService == null)
            {
                Init();
            }

            if (PaymentService != null)
			{
				PaymentService.GetProductInfos();
				// The timeout starts right after the request; whichever comes first, a callback or
				// the timeout, reports the result through the signal.
				_getInfoTimeout = RoutineRunner.StartCoroutine(GetProductInfoTimeout());
			}
			else
			{
				PaymentServiceNotInitialized();
			}
		}
	

		private void OnProductInfosReceived(IGamePaymentPackage[] detailedPackages)
		{
            // Stop timeout coroutine
			RoutineRunner.StopCoroutine(_getInfoTimeout);
			_getInfoTimeout = null;

            // Call signal
			Array.Sort(detailedPackages);
			Packages = detailedPackages;
			GetPaymentPackageListConfirmSignal.Dispatch(detailedPackages, null);
		}

		private void OnProductInfosFailed(PaymentErrorVO errorVo)
		{
            // Stop timeout coroutine
			if (_getInfoTimeout != null)
			{	
				RoutineRunner.StopCoroutine(_getInfoTimeout);
				_getInfoTimeout = null;
			}

            // Splunk
			ExtLogVO extLog = new ExtLogVO("6000", "6001", "{ShopCannotOpen} " + errorVo.Description);
			extLog.LogData.AddField("errorCode", errorVo.ErrorCode);
			if (PaymentService != null)
				extLog.LogData.AddField("store", PaymentService.ActiveStoreId);
			GGLog.LogToSplunk(extLog);   

            // Call signal
			GetPaymentPackageListConfirmSignal.Dispatch(null, errorVo);
		}

		private IEnumerator GetProductInfoTimeout()
        {
            yield return new WaitForSeconds(_getInfoTimeoutInSeconds);
            // A timeout is reported with error code -1 through the same handler as a real service
            // error, so listeners get the same null-plus-error dispatch.
            OnProductInfosFailed(new PaymentErrorVO(-1, "{HardCurrencyShopService} PaymentService Timeout after " + _getInfoTimeoutInSeconds + " seconds"));
			_getInfoTimeout = null;
		}

		private void PaymentServiceNotInitialized()
		{
			OnProductInfosFailed(new PaymentErrorVO(-1, "{HardCurrencyShopService} PaymentService could not be initialized!"));
		}
	}
}
