using System;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.actions.enums;

namespace com.elroria.actionRTS.contexts.gameplay.model.actions
{
    /// <summary>
    /// One step of what happened on the map (a move, a shot, a destruction, ...). The logic fills
    /// Params with what the step needs to be shown; steps that happen during this one (enemy fire
    /// while moving, kills of an air strike) are its SubActions. Logged with the battle so a
    /// replay can show the same steps.
    /// </summary>
    [Serializable]
    public class LogicActionModel
    {
        public LogicActionModel()
        {
            Params = new Dictionary<string, object>();
            SubActions = new List<LogicActionModel>();
        }

        public ActionType Type { get; set; }

        public Dictionary<string, object> Params { get; set; }

        public List<LogicActionModel> SubActions { get; set; }

        public override string ToString()
        {
            return Type + " (" + Params.Count + " params, " + SubActions.Count + " sub actions)";
        }
    }
}
