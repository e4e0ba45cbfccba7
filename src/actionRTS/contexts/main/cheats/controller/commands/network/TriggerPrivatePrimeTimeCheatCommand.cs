using System.Collections.Generic;
using System.Globalization;
using com.elroria.actionRTS.contexts.main.cheats.controller.commands.network.@base;
using com.elroria.actionRTS.contexts.main.controller.signals;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;

namespace com.elroria.actionRTS.contexts.main.cheats.controller.commands.network
{
    /// <summary>
    /// Starts a private prime time (a hard currency bonus only for this player):
    /// "privateprimetime", bonus percent, duration in seconds; then the client checks its prime
    /// time again.
    /// </summary>
    public class TriggerPrivatePrimeTimeCheatCommand : CheatCommand
    {
        [Inject]
        public float Percent { get; set; }

        [Inject]
        public int DurationInSeconds { get; set; }

        [Inject]
        public CheckPrimeTimeSignal CheckPrimeTimeSignal { get; set; }

        protected override string CheatName
        {
            get { return "privateprimetime"; }
        }

        protected override void AddParams(List<string> cheatParams)
        {
            base.AddParams(cheatParams);
            cheatParams.Add(Percent.ToString(CultureInfo.InvariantCulture));
            cheatParams.Add(DurationInSeconds.ToString());
        }

        protected override void OnSuccessfulResponse(ResponseCheatNetwork message)
        {
            base.OnSuccessfulResponse(message);
            CheckPrimeTimeSignal.Dispatch();
        }
    }
}
