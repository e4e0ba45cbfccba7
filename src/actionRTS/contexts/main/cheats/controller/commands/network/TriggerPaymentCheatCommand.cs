using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.cheats.controller.commands.network.@base;

namespace com.elroria.actionRTS.contexts.main.cheats.controller.commands.network
{
    /// <summary>
    /// Lets the server book a payment of the given hard currency amount, as if a package had
    /// been bought: "triggerpayment", amount. The server answers with its usual payment message.
    /// </summary>
    public class TriggerPaymentCheatCommand : CheatCommand
    {
        [Inject]
        public int HardCurrencyAmount { get; set; }

        protected override string CheatName
        {
            get { return enums.CheatName.TriggerPayment.ToString().ToLower(); }
        }

        protected override void AddParams(List<string> cheatParams)
        {
            base.AddParams(cheatParams);
            cheatParams.Add(HardCurrencyAmount.ToString());
        }
    }
}
