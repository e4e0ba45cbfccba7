/*
 * Builds the cheat parameters as the base name followed by the injected prime day id. After a
 * successful reply, once the base has logged it, it dispatches CheckPrimeDaysSignal so the client
 * re-reads its prime days.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.cheats.controller.commands.network.@base;
using com.elroria.actionRTS.contexts.main.controller.signals;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;

namespace com.elroria.actionRTS.contexts.main.cheats.controller.commands.network
{
    /// <summary>
    /// Starts a prime day on the server: "activeprimeday", prime day id; then the client checks
    /// its prime days again.
    /// </summary>
    public class ActivePrimeDayCheatCommand : CheatCommand
    {
        [Inject]
        public int PrimeDayId { get; set; }

        [Inject]
        public CheckPrimeDaysSignal CheckPrimeDaysSignal { get; set; }

        protected override string CheatName
        {
            // The enum name is lower-cased, so ActivePrimeDay becomes "activeprimeday".
            get { return enums.CheatName.ActivePrimeDay.ToString().ToLower(); }
        }

        protected override void AddParams(List<string> cheatParams)
        {
            base.AddParams(cheatParams);
            // This is appended after base.AddParams, so id 3 gives ["activeprimeday", "3"].
            cheatParams.Add(PrimeDayId.ToString());
        }

        protected override void OnSuccessfulResponse(ResponseCheatNetwork message)
        {
            base.OnSuccessfulResponse(message);
            // This is dispatched only on success and after the base logging.
            CheckPrimeDaysSignal.Dispatch();
        }
    }
}
