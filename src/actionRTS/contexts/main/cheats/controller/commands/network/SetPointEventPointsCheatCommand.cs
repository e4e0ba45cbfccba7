using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.cheats.controller.commands.network.@base;
using com.elroria.actionRTS.contexts.main.cheats.view.enums;

namespace com.elroria.actionRTS.contexts.main.cheats.controller.commands.network
{
    /// <summary>
    /// Adds to, subtracts from or sets the own points of a running point event:
    /// "pointeventpoints", "add"|"sub"|"set", point event type id, points.
    /// </summary>
    public class SetPointEventPointsCheatCommand : CheatCommand
    {
        [Inject]
        public CheatOperationType Operation { get; set; }

        [Inject]
        public string PointEventTypeId { get; set; }

        [Inject]
        public int Points { get; set; }

        protected override string CheatName
        {
            get { return "pointeventpoints"; }
        }

        protected override void AddParams(List<string> cheatParams)
        {
            base.AddParams(cheatParams);
            cheatParams.Add(Operation.ToString().ToLower());
            cheatParams.Add(PointEventTypeId);
            cheatParams.Add(Points.ToString());
        }
    }
}
