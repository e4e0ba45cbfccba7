/*
 * Handles the legacy asynchronous payment-package-list response with an empty HandleResponse, so
 * this command adds no processing of its own.
 */
using com.elroria.actionRTS.contexts.main.controller.signals;
using Com.Quabeto.Core.Protocol.Player;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.legacy;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class GetPaymentPackageListResponseCommand : AServerAsyncActionCommand<PaymentPackageListResponseMsg>
    {
        public override void HandleResponse()
        {
        }
    }
}
