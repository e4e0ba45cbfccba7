/*
 * Server action that buys amounts of fuel and steel with hard currency. ValidateAction checks the
 * own player's hard currency locally and records a failure status and the shortfall;
 * HandleResponse maps the server result to a status unless validation already set one, logs it and
 * dispatches status and shortfall through the confirm signal.
 */
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Base;
using Gen.Com.Elroria.Rts.Commands.Requests.Base;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.ggLog;
using com.elroria.network.enums;
using com.elroria.network.messageHandling.controller.commands;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
	public class BuyMissingResourcesForHardCurrencyCommand : AServerActionCommand<RequestBuyMissingResourcesNetwork, ResponseBuyMissingResourcesNetwork>
	{
		#region Assembler

		#region Properties

		[Inject]
		public BuyMissingResourcesForHardCurrencyVO BuyMissingResourcesVo { get; set; }

		[Inject]
		public BuyMissingResourcesForHardCurrencyConfirmSignal BuyMissingResourcesConfirmSignal { get; set; }

		[Inject]
		public IGameEntityService GameEntityService { get; set; }

		#endregion

		#endregion

		// local variables
		private CommandStatusEnum _status;

		/// <summary>
		/// Hard currency shortfall; stays 0 unless validation finds too little.
		/// </summary>
		private int _missingHc;

		public override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand ()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.BuyMissingResources;
		}

		public override RequestBuyMissingResourcesNetwork ServerRequestParams ()
		{
			return new RequestBuyMissingResourcesNetwork
			{
				FuelAmount = this.BuyMissingResourcesVo.BuyFuelAmount,
				SteelAmount = this.BuyMissingResourcesVo.BuySteelAmount
			};
		}

		public override bool ValidateAction ()
		{
			var player = this.GameEntityService.GetOwnPlayer ();

			if (player != null)
			{
				// With a total price of 50 and 30 owned, the status becomes NotEnoughHardCurrency
				// and the shortfall 20.
				if (this.BuyMissingResourcesVo.TotalHardCurrencyAmount > player.GetHardCurrency ())
				{
					this._status = CommandStatusEnum.NotEnoughHardCurrency;
					this._missingHc = this.BuyMissingResourcesVo.TotalHardCurrencyAmount - player.GetHardCurrency ();
				}
			}
			else
			{
				this._status = CommandStatusEnum.InvalidParameters;
			}

			// True only when no check set a status, that is, the player exists and can pay.
			return this._status == CommandStatusEnum.None;
		}

		public override void HandleResponse (ServerActionCommandStatus status, ResponseBuyMissingResourcesNetwork message)
		{
			switch (status)
			{
				case ServerActionCommandStatus.OK:
					// A status set in validation is kept, so a local failure is never overwritten
					// by OK.
					if (this._status == CommandStatusEnum.None)
					{
						this._status = CommandStatusEnum.Success;
					}
					break;

				default:
					// Any non-OK server status becomes Failed unless validation already set a
					// reason.
					if (this._status == CommandStatusEnum.None)
					{
						this._status = CommandStatusEnum.Failed;
					}
					break;
			}

			GGLog.Log ("OnBuyMissingResourcesForHardCurrencyConfirm: " + status 
				+ "\nFuel: " + this.BuyMissingResourcesVo.BuyFuelAmount 
				+ "| Steel: " + this.BuyMissingResourcesVo.BuySteelAmount, LogMessageType.ServerSync);

			// Listeners get the shortfall with the status; it is 0 when the currency was enough.
			this.BuyMissingResourcesConfirmSignal.Dispatch (_status, _missingHc);
		}
	}
}
