/*
 * Applies a pushed mailbox update: the message header is added to or updated in the inbox, then
 * the stored message is looked up by the header's id and sent in a MailboxUpdatedEventVO.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Responses.Mailbox;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class MailboxUpdateResponseCommand : AsyncServerCommand<ResponseMailboxUpdateNetwork>
    {
        [Inject]
        public IInboxService InboxService { get; set; }

        [Inject]
        public MailboxUpdatedEventSignal MailboxUpdatedEventSignal { get; set; }

        protected override void HandleSuccessfulResponse(ResponseMailboxUpdateNetwork message)
        {
            InboxService.AddOrUpdateMessage(message.MessageHeader);

            // The signal carries the inbox's model for that id rather than the raw header, so
            // listeners get what the inbox holds after the update.
            MailboxUpdatedEventSignal.Dispatch(new MailboxUpdatedEventVO()
            {
                Message = InboxService.GetMessage(message.MessageHeader.MessageId)
            });
        }
    }
}
