/*
 * Sends the cancel-find-PvP-opponent request to the server through the shared confirm-action base
 * command. The base command is given the command type, the request object, the cancel confirm
 * signal and an empty confirm payload type.
 */
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using Gen.Com.Elroria.Rts.Commands.Requests;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.commands.network
{
    public class CancelFindPvpOpponentServerCommand : ConfirmActionSyncServerCommand<RequestCancelFindPvpOpponentNetwork, ResponseCancelFindPvpOpponentNetwork, CancelFindPvpOpponentConfirmSignal, EmptyConfirmVo>
    {
        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.CancelFindPvpOpponent;
        }

        protected override RequestCancelFindPvpOpponentNetwork ServerRequestParams()
        {
            // The request has no fields to set, so the returned command type alone identifies the
            // action.
            RequestCancelFindPvpOpponentNetwork request = new RequestCancelFindPvpOpponentNetwork();

            return request;
        }
    }
}
