/*
 * Applies a pushed prime day state to the prime days service, then dispatches CheckPrimeDaysSignal
 * so listeners see the updated state.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.services;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Responses.Ingameevents.Primeday;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class PrimeDayResponseCommand : AsyncServerCommand<ResponsePrimeDayNetwork>
    {
        [Inject]
        public IPrimeDaysService PrimeDaysService { get; set; }

        [Inject]
        public CheckPrimeDaysSignal CheckPrimeDaysSignal { get; set; }

        [Inject]
        public IServerTimeService ServerTimeService { get; set; }

        protected override void HandleSuccessfulResponse(ResponsePrimeDayNetwork message)
        {
            // The event end arrives as a server timestamp and is converted by the server time
            // service into a time difference before it is stored; the active day and the bought
            // hard currency come from the nested entity view.
            PrimeDaysService.UpdatePrimeDays(
                        ServerTimeService.ConvertToTimeDifference(message.EventEndTimestamp),
                        message.ActivePrimeDaySetId,
                        message.PrimeDayEntityView.ActivePrimeDay,
                        message.PrimeDayEntityView.BoughtHC,
                        message.EventId);

            CheckPrimeDaysSignal.Dispatch();
        }
    }
}
