using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.cheats.controller.commands.network.@base;

namespace com.elroria.actionRTS.contexts.main.cheats.controller.commands.network
{
    /// <summary>
    /// Adds hard currency to what the player spent in the current payment interval:
    /// "intervalspent", "add", amount.
    /// </summary>
    public class IntervalSpentCheatCommand : CheatCommand
    {
        [Inject]
        public int HardCurrencyAmount { get; set; }

        protected override string CheatName
        {
            get { return enums.CheatName.IntervalSpent.ToString().ToLower(); }
        }

        protected override void AddParams(List<string> cheatParams)
        {
            base.AddParams(cheatParams);
            cheatParams.Add(IntervalSpentActionType.Add.ToString().ToLower());
            cheatParams.Add(HardCurrencyAmount.ToString());
        }
    }
}
