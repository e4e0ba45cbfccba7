/*
 * Starts the payment module if its service is registered and not yet initialized: binds it across
 * contexts, passes it a user ping built from player, server and environment data, and on the init
 * callback stores whether an account exists. A missing service logs an error and ends the command;
 * an initialized one is left alone.
 */
using System;
using Core.Payment;
using com.elroria.actionRTS.payment.controller.services;
using com.elroria.actionRTS.contexts.main.utils;
using com.elroria.ggLog;
using com.elroria.actionRTS.dao;
using com.elroria.network.model;
using com.elroria.environment.environments;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
	public class PaymentServiceInitCommand : strange.extensions.command.impl.Command
	{
		#region Inject

		[Inject]
		public IPaymentProcessService PaymentProcessService { get; set; }

		[Inject]
		public IEnvironment Environment { get; set; }

		[Inject]
		public IPlayerDAO PlayerDAO { get; set; }

		[Inject]
		public IServerConfigurationModel ServerConfigurationModel { get; set; }

		#endregion

		public PaymentServiceInitCommand()
			: base()
		{
		}

		public override void Execute()
		{
			var paymentService = Core.Modularity.Modularity.GetService<IPaymentService>();
			if (paymentService == null)
			{
				GGLog.LogError("Could not initialize Payment Module: PaymentService not initialized!", LogMessageType.Payment);
				return;
			}

			if (!paymentService.IsInitialized)
			{
				// Retain keeps the command alive until OnPaymentShopInitialized calls Release.
				Retain();
				injectionBinder.Bind<IPaymentService>().To(paymentService).CrossContext();
				paymentService.SetUserPing(PINGBuilder.CreatePINGJSON(PlayerDAO, ServerConfigurationModel, Environment));
				paymentService.Init(OnPaymentShopInitialized);
			}
		}

		private void OnPaymentShopInitialized(bool hasAccount)
		{
			PaymentProcessService.HasValidAccount = hasAccount;

			Release();
		}
	}
}
