using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.cheats.controller.commands.network.@base;
using com.elroria.actionRTS.contexts.main.cheats.view.enums;
using com.elroria.actionRTS.contexts.main.view.signals;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;

namespace com.elroria.actionRTS.contexts.main.cheats.controller.commands.network
{
    /// <summary>
    /// Adds to, subtracts from or sets a property of the own player:
    /// "setproperty", "add"|"sub"|"set", property id, value.
    /// </summary>
    public class SetPropertyCheatCommand : CheatCommand
    {
        [Inject]
        public CheatOperationType Operation { get; set; }

        [Inject]
        public string PropertyId { get; set; }

        [Inject]
        public int Value { get; set; }

        [Inject]
        public ResourcesChangedProxySignal ResourcesChangedProxySignal { get; set; }

        protected override string CheatName
        {
            get { return enums.CheatName.SetProperty.ToString().ToLower(); }
        }

        protected override void AddParams(List<string> cheatParams)
        {
            base.AddParams(cheatParams);
            cheatParams.Add(Operation.ToString().ToLower());
            cheatParams.Add(PropertyId);
            cheatParams.Add(Value.ToString());
        }

        protected override void OnSuccessfulResponse(ResponseCheatNetwork message)
        {
            base.OnSuccessfulResponse(message);
            // The entity updates of the reply are applied already; views showing resources
            // refresh from them.
            ResourcesChangedProxySignal.Dispatch();
        }
    }
}
