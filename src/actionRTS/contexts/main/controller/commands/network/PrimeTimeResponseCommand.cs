/*
 * Applies a pushed prime time state to the prime time service, then dispatches
 * CheckPrimeTimeSignal.
 */
using com.elroria.actionRTS.contexts.main.controller.signals;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Base;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.services;
using Gen.Com.Elroria.Rts.Events.Primetimes;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class PrimeTimeResponseCommand : AsyncServerCommand<ResponsePrimeTimeNetwork>
    {
        [Inject]
        public IPrimeTimeService PrimeTimeService { get; set; }

        [Inject]
        public CheckPrimeTimeSignal CheckPrimeTimeSignal { get; set; }

        [Inject]
        public IServerTimeService ServerTimeService { get; set; }

        protected override void HandleSuccessfulResponse(ResponsePrimeTimeNetwork message)
        {
            // The type is reduced to a flag that is true only for PRIVATE; the bonus premium is
            // passed as given, and the end timestamp is converted by the server time service into
            // a time difference.
            PrimeTimeService.UpdatePrimeTime(message.Type.Value == DataPrimeTimeTypeNetwork.DataPrimeTimeTypeType.PRIVATE, message.BonusPremium, ServerTimeService.ConvertToTimeDifference(message.EndTimestamp));
            CheckPrimeTimeSignal.Dispatch();
        }
    }
}
