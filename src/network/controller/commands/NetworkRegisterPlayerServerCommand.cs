/*
 * Registers a new player. Before sending, it generates a random 16-character password and saves it
 * into the local login data, then builds the Registration request from account, device, time zone,
 * locale, session and a localized name prefix. On an OK response it stores the player id the
 * server assigned. The confirm signal is dispatched for every outcome.
 */
namespace com.elroria.network.controller.commands {
	using System;
	using System.Security.Cryptography;
	using System.Text;
	using com.elroria.actionRTS.dao;
	using Gen.Com.Elroria.Rts.Commands.Data;
	using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
	using Gen.Com.Elroria.Rts.Commands.Requests;
	using com.elroria.actionRTS.contexts.main.model;
	using com.elroria.actionRTS.contexts.main.model.localData;
	using com.elroria.actionRTS.contexts.main.services;
	using Core.Localization;
	using com.elroria.assetbundle.locale.model;
	using com.elroria.dallaBex;
	using com.elroria.network.enums;
	using com.elroria.network.signals;
	using com.elroria.network.vos;
	using Extensions.External.DallaBex.messageHandling.controller.commands.@base;

	public class NetworkRegisterPlayerServerCommand : SyncServerCommand<RequestRegistrationNetwork, ResponseRegistrationNetwork> {
		[Inject]
		public IPlayerDAO PlayerDao { get; set; }

		[Inject]
		public IUserPrefsService UserPrefsService { get; set; }

		[Inject]
		public ILocaleModel LocaleModel { get; set; }

		[Inject]
		public IDeviceInfoModel DeviceInfoModel { get; set; }

		[Inject]
		public ISessionModel SessionModel { get; set; }

		[Inject]
		public NetworkRegisterPlayerConfirmSignal ConfirmSignal { get; set; }

		protected override DallaBexState RequiredNetworkState() {
			return (DallaBexState.RegisteringUser);
		}

		protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand() {
			return (DataNetworkCommandNetwork.DataNetworkCommandType.Registration);
		}

		protected override RequestRegistrationNetwork ServerRequestParams() {
			PlayerLocalData localData = this.PlayerDao.GetPlayerLoginInfo();
			// The password is saved before the request is sent, so the stored login data already
			// holds the password the server receives.
			localData.Password = this.GenerateRandomPassword();
			this.PlayerDao.SavePlayerLoginInfo(localData);

			// GetUtcOffset(...).Hours keeps only whole hours, so an offset of +5:30 is sent as 5;
			// the name prefix is the localized lowercase key with every '|' removed.
			RequestRegistrationNetwork req = new RequestRegistrationNetwork() {
				Password = localData.Password,
				RequestId = 54321,
				AccountId = Int64.Parse(this.UserPrefsService.AccountID),
				DeviceId = (int) this.DeviceInfoModel.DeviceCategory,
				PlatformId = (int) this.DeviceInfoModel.PlatformType,
				TimeZone = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Hours,
				Language = this.LocaleModel.LocaleCode,
				SessionId = this.SessionModel.SessionId,
				NamePrefix = Localize.Text("generic_default_playerName".ToLower()).Replace("|", string.Empty),
			};
			return req;
		}

		private string GenerateRandomPassword() {
			string alphabeth = "qwertzuiopasdfghjklyxcvbnm";
			string alphabethUp = alphabeth.ToUpperInvariant();
			// 10 digits plus 26 lowercase and 26 uppercase letters give 62 characters: indices 0-9
			// are digits, 10-35 lowercase, 36-61 uppercase.
			string validChar = "0123456789" + alphabeth + alphabethUp;
			
			int length = 16;
			StringBuilder bob = new StringBuilder();
			// Uses the cryptographic generator rather than System.Random.
			RandomNumberGenerator randomGen = new RNGCryptoServiceProvider();
			byte[] buffer = new byte[4];
			// Post-decrement runs the loop exactly 16 times.
			while (length-- != 0) {
				randomGen.GetBytes(buffer);
				uint randomValue = BitConverter.ToUInt32(buffer, 0);
				// Each 4 random bytes pick a character by remainder; a value of 100 gives 100 % 62
				// = 38, which is 'E'.
				bob.Append(validChar[(int) (randomValue % (uint) validChar.Length)]);
			}
			
			return bob.ToString();
		}

		protected override bool ValidateAction() {
			return true;
		}

		protected override void HandleResponse(ServerCommandStatus status, ResponseRegistrationNetwork MessageObject) {
			// Only a non-null response with an OK status code updates local data.
			if(MessageObject != null && MessageObject.StatusCode.Value == DataStatusCodeNetwork.StatusCodeType.StatusCodeType_OK) {
				PlayerLocalData localData = this.PlayerDao.GetPlayerLoginInfo();
				// A stored entry with player id 0 is removed before the new id is assigned and the
				// data saved again.
				if(localData.PlayerId == 0){
					PlayerDao.RemovePlayerLoginInfo(localData);
				}
				localData.PlayerId = MessageObject.PlayerId;
				
				this.PlayerDao.SavePlayerLoginInfo(localData);
			}

			// Dispatched for every outcome, with a null response when none arrived.
			this.ConfirmSignal.Dispatch(new NetworkRegisterPlayerConfirmVO() {
				localStatus = status,
				serverResponse = MessageObject,
			});
		}
	}
}
