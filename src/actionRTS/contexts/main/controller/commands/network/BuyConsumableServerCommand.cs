/*
 * Buys a consumable package from the server. ValidateAction first checks locally that the player
 * exists and can afford the hard-currency cost, recording any problem in _status and _missingHc.
 * The request sends the package XML ID and the amount. HandleResponse turns the server status into
 * a final CommandStatusEnum and dispatches it with the shortfall on BuyConsumableConfirmSignal.
 */
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using Gen.Com.Elroria.Rts.Commands.Requests;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.entities;
using com.elroria.ggLog;
using com.elroria.network.enums;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{

	public class BuyConsumableServerCommand : SyncServerCommand<RequestBuyPackageNetwork, ResponseBuyPackageNetwork>
	{
		#region INJECTED

		[Inject]
		public BuyConsumableVO BuyConsumable { get; set; }

		#endregion

		#region SIGNALS

		[Inject]
		public BuyConsumableConfirmSignal BuyConsumableConfirmSignal { get; set; }

		#endregion

		#region SERVICES

		[Inject]
		public IGameEntityService GameEntityService { get; set; }

		#endregion

		/// <summary>
		/// This is the hard-currency shortfall, set only on the not-enough path; for example, a
		/// cost of 50 against a balance of 30 stores 20. On every other path it stays 0.
		/// </summary>
		private long _missingHc;
		/// <summary>
		/// The first error recorded is kept: HandleResponse overwrites this field only while it
		/// still equals None.
		/// </summary>
		private CommandStatusEnum _status;

		#region implemented abstract members of SyncServerCommand
		protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.BuyPackage;
		}

		protected override RequestBuyPackageNetwork ServerRequestParams()
		{
			var reqBuyResource = new RequestBuyPackageNetwork
				{
					Amount = BuyConsumable.BuyPackageCount,
					PackageXmlId = BuyConsumable.BuyConsumablePackageId
				};

			return reqBuyResource;
		}

		#endregion

		/// <summary>
		/// Returns true only when no error was recorded, which means the player exists and can
		/// afford the cost.
		/// </summary>
		protected override bool ValidateAction()
		{
			PlayerEntity player = GameEntityService.GetOwnPlayer();
			if (player != null)
			{
				// The comparison is strict, so a cost equal to the balance passes validation.
				if (this.BuyConsumable.BuyHardCurrencyCost > player.GetHardCurrency()) {
					_status = CommandStatusEnum.NotEnoughHardCurrency;
					this._missingHc = BuyConsumable.BuyHardCurrencyCost - player.GetHardCurrency();
				}
			}
			else
			{
				// A missing own player is reported as Failed, with a shortfall of 0.
				_status = CommandStatusEnum.Failed;
			}
			return _status == CommandStatusEnum.None;

		}
		protected override void HandleResponse(ServerCommandStatus status, ResponseBuyPackageNetwork message)
		{
			// A SUCCESS status becomes Success only if validation left no error; any other server
			// status becomes Failed under the same condition.
			if (status == ServerCommandStatus.SUCCESS)
			{
				if(_status==CommandStatusEnum.None)
					_status = CommandStatusEnum.Success;
			}else if (_status == CommandStatusEnum.None)
			{
				_status = CommandStatusEnum.Failed;
			}
			GGLog.Log("BuyConsumablePackageCommand: "+status+ "\nPackage ID: "+BuyConsumable.BuyConsumablePackageId+"| Amount: "+BuyConsumable.BuyPackageCount+" | Gold Cost: "+BuyConsumable.BuyHardCurrencyCost, LogMessageType.ServerSync);
			// Listeners receive both the final status and the shortfall, and the shortfall is
			// nonzero only with NotEnoughHardCurrency.
			BuyConsumableConfirmSignal.Dispatch(_status,_missingHc);

		}
	}
}
