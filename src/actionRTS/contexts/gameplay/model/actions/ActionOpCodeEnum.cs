using com.elroria.actionRTS.contexts.gameplay.model.actions.enums;

namespace com.elroria.actionRTS.contexts.gameplay.model.actions
{
    /// <summary>
    /// The action types that open the batch of actions a player command produced (the first
    /// action of a batch), named after the command.
    /// </summary>
    public static class ActionOpCodeEnum
    {
        public const ActionType MoveUnit = ActionType.UnitMove;
    }
}
