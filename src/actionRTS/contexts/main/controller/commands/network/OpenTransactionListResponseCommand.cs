/*
 * Handles the legacy asynchronous open-transaction-list response with an empty HandleResponse, so
 * this command adds no processing of its own.
 */
using com.elroria.actionRTS.contexts.main.controller.signals;
using Com.Quabeto.Core.Protocol.Payment.Mobile;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.legacy;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class OpenTransactionListResponseCommand : AServerAsyncActionCommand<OpenTransactionListResponseMsg>
    {
        public override void HandleResponse()
        {
        }
    }
}
