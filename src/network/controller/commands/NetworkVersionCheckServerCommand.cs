namespace com.elroria.network.controller.commands {
	using Gen.Com.Elroria.Rts.Commands.Data;
	using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
	using Gen.Com.Elroria.Rts.Commands.Requests;
	using com.elroria.gameEntity.model;
	using com.elroria.dallaBex;
	using com.elroria.network.enums;
	using com.elroria.network.signals;
	using Extensions.External.DallaBex.messageHandling.controller.commands.@base;

	/// <summary>
	/// Sends the client version, the items XML version and the store name, and passes the result on
	/// unchanged.
	/// </summary>
	public class NetworkVersionCheckServerCommand : SyncServerCommand<RequestVersionCheckNetwork, ResponseVersionCheckNetwork> {
		[Inject]
		public BalancingModel BalancingModel { get; set; }

		[Inject]
		public NetworkVersionCheckConfirmSignal ConfirmSignal { get; set; }

		protected override DallaBexState RequiredNetworkState() {
			return (DallaBexState.CheckingClientVersion);
		}

		protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand() {
			return (DataNetworkCommandNetwork.DataNetworkCommandType.VersionCheck);
		}

		protected override RequestVersionCheckNetwork ServerRequestParams() {
			string storeName = GetStoreNameFromCoreModule();
			return new RequestVersionCheckNetwork() {
				ClientVersion = "1007000",
				ItemsXmlVersion = this.BalancingModel.VersionInfoVO.Version,
				StoreName = storeName
			}; 
		}

		private string GetStoreNameFromCoreModule() {
			return Core.Payment.PaymentShopGooglePlay.Id;
		}

		protected override bool ValidateAction() {
			return (true);
		}

		protected override void HandleResponse(ServerCommandStatus status, ResponseVersionCheckNetwork message) {
			this.ConfirmSignal.Dispatch(status, message);
		}
	}
}
