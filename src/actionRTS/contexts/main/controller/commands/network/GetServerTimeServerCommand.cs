/*
 * Asks the server for its current time and, on success, passes the returned time to the server
 * time service to update its offset. A timeout yields the Timeout status.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.services;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Request.Time;
using Gen.Com.Elroria.Rts.Commands.Response.Time;
using com.elroria.actionRTS.contexts.main.controller.utils;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class GetServerTimeServerCommand : ConfirmActionSyncServerCommand<RequestServerTimeNetwork,
        ResponseServerTimeNetwork, ServerTimeConfirmSignal, EmptyConfirmVo>
    {
        [Inject]
        public IServerTimeService ServerTimeService { get; set; }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.ServerTime;
        }

        protected override RequestServerTimeNetwork ServerRequestParams()
        {
            // The request has no fields; the command type alone identifies it.
            return new RequestServerTimeNetwork();
        }

        protected override void OnSuccessfulResponse(ResponseServerTimeNetwork message, EmptyConfirmVo confirmVo)
        {
            // Only the offset is updated here; the confirm VO stays empty.
            ServerTimeService.UpdateServerTimeOffset(message.ServerTime);
        }

        protected override CommandStatusEnum HandleTimeoutError(EmptyConfirmVo confirmVo)
        {
            // Returns Timeout directly and leaves the empty confirm VO untouched, so a timeout is
            // reported with its own status value.
            return CommandStatusEnum.Timeout;
        }
    }
}
