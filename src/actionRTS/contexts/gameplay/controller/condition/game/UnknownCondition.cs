using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.condition;
using com.elroria.ggLog;

namespace com.elroria.actionRTS.contexts.gameplay.controller.condition.game
{
    /// <summary>
    /// A condition of the map whose name the game does not know. It is never satisfied, so it
    /// cannot end a battle by accident.
    /// </summary>
    public class UnknownCondition : ICondition
    {
        public UnknownCondition(ConditionNodeVO node)
        {
            Node = node;
            GGLog.LogWarning("Unknown map condition: " + (node != null ? node.Name : "null"), LogMessageType.GameLogic);
        }

        public ConditionNodeVO Node { get; private set; }

        public bool IsSatisfied()
        {
            return false;
        }
    }
}
