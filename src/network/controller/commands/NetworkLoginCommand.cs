/*
 * Sends the login request for the locally stored player and reports the outcome through a confirm
 * signal. The base class drives these overrides in order: it checks that the connection is in the
 * logging-in state, runs ValidateAction, builds the request with ServerRequestParams, sends it,
 * and later passes the matched response to HandleResponse. The request combines the stored player
 * ID and password with the account ID from user preferences, the device category, the platform
 * type and the current session ID.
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
using com.elroria.actionRTS.contexts.main.model.localData;

namespace com.elroria.network.controller.commands
{
    public class NetworkLoginCommand : AServerActionCommand<RequestLoginNetwork, ResponseLoginNetwork>
    {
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

        /// <summary>
        /// Replaces the default LoggedIn requirement. Execute in the base class answers
        /// Disconnected without sending anything unless the connection is in exactly this state.
        /// </summary>
        protected override DallaBexState RequiredNetworkState()
        {
            return DallaBexState.LoggingInUser;
        }

	    public override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
	    {
			return DataNetworkCommandNetwork.DataNetworkCommandType.Login;
	    }

	    public override RequestLoginNetwork ServerRequestParams()
	    {
			PlayerLocalData localData = PlayerDao.GetPlayerLoginInfo();
			// The RequestId set here is overwritten with a generated unique ID in the base Execute
			// before the message is sent. long.Parse throws on an empty or non-numeric AccountID,
			// which aborts Execute before anything goes out.
			RequestLoginNetwork messageObject = new RequestLoginNetwork()
				{
                PlayerId = localData.PlayerId,
                Password = localData.Password,
				RequestId = 12345,
                AccountId = long.Parse(UserPrefsService.AccountID),
				DeviceId = (int)DeviceInfoModel.DeviceCategory,
				LoginSource = LoginSourceClient,
				PlatformId = (int)DeviceInfoModel.PlatformType,
				SessionId = SessionModel.SessionId
				};

			return messageObject;
	    }

	    public override bool ValidateAction()
	    {
		    return true;
	    }

        public override void HandleResponse(ServerActionCommandStatus status, ResponseLoginNetwork message)
        {
		    // Every outcome reaches listeners through this VO, including Disconnected and
		    // NotValid, where message is null. The VO holds both the local status and the raw
		    // server response.
		    ConfirmSignal.Dispatch(new NetworkLoginConfirmVO()
			    {
				   localStatus = status,
                   serverResponse = message
			    });
	    }
    }
}
