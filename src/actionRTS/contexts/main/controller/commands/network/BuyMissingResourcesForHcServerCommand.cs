/*
 * Buys missing fuel and steel with hard currency on the server. ValidateAction first checks
 * locally that the player exists and has enough hard currency for the total, recording any problem
 * in _status and _missingHc. The request carries only the fuel and steel amounts. HandleResponse
 * then settles the final status and dispatches it, with the shortfall, on
 * BuyMissingResourcesForHardCurrencyConfirmSignal.
 */
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Base;
using Gen.Com.Elroria.Rts.Commands.Requests.Base;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.entities;
using com.elroria.ggLog;
using com.elroria.network.enums;
namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{


	public class BuyMissingResourcesForHcServerCommand : SyncServerCommand<RequestBuyMissingResourcesNetwork, ResponseBuyMissingResourcesNetwork>
	{
		#region INJECTED

		[Inject]
		public BuyMissingResourcesForHardCurrencyVO BuyMissingResourcesVo { get; set; }

		#endregion

		#region SIGNALS

		[Inject]
		public BuyMissingResourcesForHardCurrencyConfirmSignal BuyMissingResourcesConfirmSignal { get; set; }

		#endregion

		#region SERVICES

		[Inject]
		public IGameEntityService GameEntityService { get; set; }

		#endregion

		#region Private members

		/// <summary>
		/// An error recorded during validation takes priority; HandleResponse changes this field
		/// only while it is still None.
		/// </summary>
		private CommandStatusEnum _status;
		/// <summary>
		/// This is the hard-currency shortfall, filled only when the total cost exceeds the
		/// balance; otherwise it stays 0.
		/// </summary>
		private long _missingHc;

		#endregion

		#region IGGServerCommand implementation

		protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.BuyMissingResources;
		}

		protected override RequestBuyMissingResourcesNetwork ServerRequestParams()
		{
			// TotalHardCurrencyAmount is not part of the request; it is used only for the local
			// affordability check.
			var reqBuyResource = new RequestBuyMissingResourcesNetwork
			{
				FuelAmount = BuyMissingResourcesVo.BuyFuelAmount,
				SteelAmount = BuyMissingResourcesVo.BuySteelAmount
			};

			return reqBuyResource;
		}

		#endregion

		#region BaseSyncServerCommand implementation

		protected override bool ValidateAction()
		{
			PlayerEntity player = GameEntityService.GetOwnPlayer();
			if (player != null)
			{
				// The comparison is strict; for example, a total of 120 against a balance of 100
				// records NotEnoughHardCurrency with a shortfall of 20, while 100 against 100
				// passes.
				if (BuyMissingResourcesVo.TotalHardCurrencyAmount > player.GetHardCurrency())
				{
					_status = CommandStatusEnum.NotEnoughHardCurrency;
					_missingHc = BuyMissingResourcesVo.TotalHardCurrencyAmount - player.GetHardCurrency();
				}
			}
			else
			{
				// A missing own player is reported as InvalidParameters here, whereas
				// BuyConsumableServerCommand reports the same case as Failed.
				_status = CommandStatusEnum.InvalidParameters;
			}
			return _status == CommandStatusEnum.None;
		}

		protected override void HandleResponse(ServerCommandStatus status, ResponseBuyMissingResourcesNetwork message)
		{
			// A SUCCESS status becomes Success only if no validation error was recorded; any other
			// server status becomes Failed under the same condition.
			if (status == ServerCommandStatus.SUCCESS)
			{
				if (_status == CommandStatusEnum.None)
					_status = CommandStatusEnum.Success;
			}
			else if (_status == CommandStatusEnum.None)
			{
				_status = CommandStatusEnum.Failed;
			}
			GGLog.Log("OnBuyMissingResourcesForHardCurrencyConfirm: " + status + "\nFuel: " + BuyMissingResourcesVo.BuyFuelAmount + "| Steel: " + BuyMissingResourcesVo.BuySteelAmount, LogMessageType.ServerSync);
			// The shortfall sent to listeners is nonzero only together with NotEnoughHardCurrency.
			BuyMissingResourcesConfirmSignal.Dispatch(_status, _missingHc);
		}

		#endregion
	}
}
