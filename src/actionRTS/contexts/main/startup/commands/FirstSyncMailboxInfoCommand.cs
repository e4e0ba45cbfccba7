/*
 * Startup server command that requests mailbox info with an empty request and passes the returned
 * message headers to the inbox service. Its overrides supply the MailboxInfo command type, the
 * ServerSync log category, the request and the response handling.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.ggLog;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Requests.Mailbox;
using Gen.Com.Elroria.Rts.Commands.Responses.Mailbox;
using com.elroria.Tracking.signals;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
    public class FirstSyncMailboxInfoCommand : ActionSyncServerCommand<RequestMailboxInfoNetwork, ResponseMailboxInfoNetwork>
    {
        [Inject]
        public IInboxService InboxService { get; set; }

        [Inject]
        public TrackClientFunnelSignal TrackClientFunnelSignal { get; set; }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.MailboxInfo;
        }

        protected override LogMessageType LogMessageType
        {
            get { return LogMessageType.ServerSync; }
        }

        protected override RequestMailboxInfoNetwork ServerRequestParams()
        {
            return new RequestMailboxInfoNetwork();
        }

        protected override void OnSuccessfulResponse(ResponseMailboxInfoNetwork message)
        {
            // The funnel event is dispatched only after the inbox update has returned.
            InboxService.UpdateMessages(message.MessageHeaders);
            TrackClientFunnelSignal.Dispatch("RECEIVED_MAILBOX_INFO");
        }
    }
}
