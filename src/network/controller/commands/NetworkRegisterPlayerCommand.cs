/*
 * Registers a new player with the server and stores the player ID the server returns. Building the
 * request has a side effect: it creates a random 16-character password and saves it into the local
 * login record first, so the stored password matches the one the server receives. The base class
 * sends the request only while the connection is in the registering state. When the response
 * carries an OK status code, the stored record is updated with the new player ID. Every outcome is
 * forwarded through the confirm signal.
 */
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.network.messageHandling.controller.commands;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Requests;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using com.elroria.network.enums;
using com.elroria.network.signals;
using com.elroria.dallaBex;
using com.elroria.network.vos;
using System.Text;
using System;
using System.Security.Cryptography;
using com.elroria.actionRTS.contexts.main.model.localData;

namespace com.elroria.network.controller.commands
{
    public class NetworkRegisterPlayerCommand : AServerActionCommand<RequestRegistrationNetwork, ResponseRegistrationNetwork>
    {
        [Inject]
        public IPlayerDAO PlayerDao { get; set; }

        [Inject]
        public IUserPrefsService UserPrefsService { get; set; }

        [Inject]
        public IDeviceInfoModel DeviceInfoModel { get; set; }

        [Inject]
        public ISessionModel SessionModel { get; set; }

        [Inject]
        public NetworkRegisterPlayerConfirmSignal ConfirmSignal { get; set; }

        protected override DallaBexState RequiredNetworkState()
        {
            return DallaBexState.RegisteringUser;
        }

	    public override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
	    {
			return DataNetworkCommandNetwork.DataNetworkCommandType.Registration;
	    }

	    public override RequestRegistrationNetwork ServerRequestParams()
	    {
            PlayerLocalData localPlayerData = PlayerDao.GetPlayerLoginInfo();
            // The password is saved before the request is built, so the stored record keeps the
            // value that was sent even if no response ever arrives.
            localPlayerData.Password = GenerateRandomPassword();
            PlayerDao.SavePlayerLoginInfo(localPlayerData);

            // TimeZone sends only the Hours part of the UTC offset, so an offset of +5:30 is sent
            // as 5 and -3:30 as -3. The RequestId is replaced by a generated ID in the base
            // Execute.
            RequestRegistrationNetwork messageObject = new RequestRegistrationNetwork()
            {
                Password = localPlayerData.Password,
                RequestId = 54321,
                AccountId = long.Parse(UserPrefsService.AccountID),
                DeviceId = (int)DeviceInfoModel.DeviceCategory,
                PlatformId = (int)DeviceInfoModel.PlatformType,
                TimeZone = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Hours,
                Language = UserPrefsService.Language,
                SessionId = SessionModel.SessionId
            };

            return messageObject;
	    }

        /// <summary>
        /// Each character comes from four cryptographic random bytes, read as an unsigned 32-bit
        /// integer and reduced modulo the 62-character alphabet. For example, a drawn value of 125
        /// gives 125 % 62 = 1, which selects the character '1'.
        /// </summary>
        private string GenerateRandomPassword()
        {
		    Int32 length = 16;
		    const string valid = "0123456789qwertzuiopasdfghjklyxcvbnmQWERTZUIOPASDFGHJKLYXCVBNM";
            StringBuilder res = new StringBuilder();
            RandomNumberGenerator rng = new RNGCryptoServiceProvider();
            byte[] buffer = new byte[4];
            // The comparison is made before the decrement, so the body runs while length goes from
            // 16 down to 1: exactly 16 characters.
            while(0 < length--)
            {
                rng.GetBytes(buffer);
                res.Append(valid[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)valid.Length)]);
            }
            
            return res.ToString();
        }

	    public override bool ValidateAction()
	    {
		    return true;
	    }

        public override void HandleResponse(ServerActionCommandStatus status, ResponseRegistrationNetwork MessageObject)
        {
            // The null check covers the base class paths that call this with no message
            // (Disconnected and NotValid). Only a response whose status code is OK touches the
            // stored record.
            if (MessageObject != null && MessageObject.StatusCode.Value == DataStatusCodeNetwork.DataStatusCodeType.OK)
            {
                var localPlayerData = PlayerDao.GetPlayerLoginInfo();

                // A record still holding PlayerId 0 is removed first. In either case the record is
                // then saved again carrying the ID from the response.
                if (localPlayerData.PlayerId == 0)
                {
                    PlayerDao.RemovePlayerLoginInfo(localPlayerData);
                }

                localPlayerData.PlayerId = MessageObject.PlayerId;
                PlayerDao.SavePlayerLoginInfo(localPlayerData);
            }

            // Dispatched for every status, with the message object included even when it is null.
            ConfirmSignal.Dispatch(new NetworkRegisterPlayerConfirmVO()
            {
                localStatus = status,
                serverResponse = MessageObject
            });
        }
    }
}
