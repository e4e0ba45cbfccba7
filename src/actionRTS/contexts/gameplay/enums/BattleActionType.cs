namespace com.elroria.actionRTS.contexts.gameplay.enums
{
    /// <summary>
    /// Type of a logged player action (BattleActionLogLocalData.ActionType). The upper-case names
    /// are the same values under the server's naming.
    /// </summary>
    public enum BattleActionType
    {
        Move = 1,
        Spawn = 2,
        Attack = 3,
        Retreat = 4,
        SupportTool = 5,

        UNIT_MOVE = Move,
        UNIT_SPAWN = Spawn,
        UNIT_ATTACK = Attack,
        PLAYER_RETREATS = Retreat,
        SUPPORT_TOOL = SupportTool
    }
}
