/*
 * Logs the player in. The request is built from the stored login data, the parsed account id,
 * device category and platform, and the session id. It is sent under the Login command while the
 * connection is in the LoggingInUser state, and the status and server response are then passed
 * unchanged to NetworkLoginConfirmSignal.
 */
namespace com.elroria.network.controller.commands {
	using Gen.Com.Elroria.Rts.Commands.Data;
	using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
	using Gen.Com.Elroria.Rts.Commands.Requests;
	using com.elroria.actionRTS.contexts.main.model;
	using com.elroria.actionRTS.contexts.main.model.localData;
	using com.elroria.actionRTS.contexts.main.services;
	using com.elroria.actionRTS.dao;
	using com.elroria.dallaBex;
	using com.elroria.network.enums;
	using com.elroria.network.signals;
	using com.elroria.network.vos;
	using Extensions.External.DallaBex.messageHandling.controller.commands.@base;

	public class NetworkLoginServerCommand : SyncServerCommand<RequestLoginNetwork, ResponseLoginNetwork> {
		/// <summary>
		/// Sent as LoginSource in every login request.
		/// </summary>
		private const int LoginSourceClient = 0;

		[Inject]
		public IPlayerDAO PlayerDao { get; set; }

		[Inject]
		public IUserPrefsService UserPrefsService { get; set; }
		
		[Inject]
		public IDeviceInfoModel DeviceInfoModel { get; set; }

		[Inject]
		public ISessionModel SessionModel { get; set; }

		[Inject]
		public NetworkLoginConfirmSignal ConfirmSignal { get; set; }

		protected override DallaBexState RequiredNetworkState() {
			return (DallaBexState.LoggingInUser);
		}

		protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand() {
			return (DataNetworkCommandNetwork.DataNetworkCommandType.Login);
		}

		protected override RequestLoginNetwork ServerRequestParams() {
			// Player id and password come from locally stored login data, as written by the
			// registration command.
			PlayerLocalData localDataVO = this.PlayerDao.GetPlayerLoginInfo();
			// long.Parse throws FormatException or OverflowException if the stored AccountID is
			// not a number in range.
			RequestLoginNetwork req = new RequestLoginNetwork() {
				PlayerId = localDataVO.PlayerId,
				Password = localDataVO.Password,
				RequestId = 12345,
				AccountId = long.Parse(this.UserPrefsService.AccountID),
				DeviceId = (int) this.DeviceInfoModel.DeviceCategory,
				LoginSource = LoginSourceClient,
				PlatformId = (int) this.DeviceInfoModel.PlatformType,
				SessionId = this.SessionModel.SessionId
			};
			return req;
		}

		protected override bool ValidateAction() {
			// Login needs no client-side validation.
			return true;
		}

		protected override void HandleResponse(ServerCommandStatus status, ResponseLoginNetwork message) {
			// Status and response are forwarded as received, for success and failure alike.
			this.ConfirmSignal.Dispatch(new NetworkLoginConfirmVO() {
				localStatus = status,
				serverResponse = message,
			});
		}
	}
}
