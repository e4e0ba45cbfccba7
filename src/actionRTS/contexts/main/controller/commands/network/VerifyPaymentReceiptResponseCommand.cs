/*
 * Handles the payment receipt verification response through the legacy async action base, but its
 * HandleResponse does no work.
 */
using Com.Quabeto.Core.Protocol.Payment.Mobile;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.legacy;
namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class VerifyPaymentReceiptResponseCommand : AServerAsyncActionCommand<VerifyPaymentReceiptResponseMsg>
    {

        public override void HandleResponse()
        {
        }
    }
}
