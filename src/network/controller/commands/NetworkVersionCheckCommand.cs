/*
 * Sends the client build version, the version of the loaded balancing data and a store name, then
 * forwards the status and raw response through the confirm signal. The request goes out only while
 * the connection is in the client-version-checking state; otherwise the base class answers
 * Disconnected without sending.
 */
using com.elroria.network.messageHandling.controller.commands;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Requests;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using com.elroria.network.enums;
using com.elroria.network.signals;
using UnityEngine;
using com.elroria.gameEntity.model;



namespace com.elroria.network.controller.commands
{
    public class NetworkVersionCheckCommand : AServerActionCommand<RequestVersionCheckNetwork, ResponseVersionCheckNetwork>
    {
        [Inject]
        public BalancingModel BalancingModel { get; set; }

        [Inject]
        public NetworkVersionCheckConfirmSignal ConfirmSignal { get; set; }

        protected override dallaBex.DallaBexState RequiredNetworkState()
        {
            return dallaBex.DallaBexState.CheckingClientVersion;
        }

	    public override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
	    {
			return DataNetworkCommandNetwork.DataNetworkCommandType.VersionCheck;
	    }

        public override RequestVersionCheckNetwork ServerRequestParams()
	    {
			RequestVersionCheckNetwork messageObject = new RequestVersionCheckNetwork()
				{
					ClientVersion = Application.version,
					ItemsXmlVersion = BalancingModel.VersionInfoVO.Version,
					StoreName = GetStoreNameFromCoreModule()
				};
			return messageObject;
	    }

        /// <summary>
        /// Always returns the Google Play payment shop ID, whatever platform the client runs on.
        /// </summary>
        private string GetStoreNameFromCoreModule()
        {
            return Core.Payment.PaymentShopGooglePlay.Id;
        }

	    public override bool ValidateAction()
	    {
		    return true;
	    }

        public override void HandleResponse(ServerActionCommandStatus status, ResponseVersionCheckNetwork message)
        {
            // Unlike login and registration, the status and the response are dispatched as two
            // separate signal arguments instead of being wrapped in a VO. message is null on the
            // Disconnected and NotValid paths.
            ConfirmSignal.Dispatch(status, message);
        }
    }
}
