namespace com.elroria.actionRTS.contexts.gameplay.enums
{
    /// <summary>
    /// Action types as the battle log database stores them; same values as BattleActionType.
    /// </summary>
    public enum BattleActionLogType
    {
        Move = BattleActionType.Move,
        Spawn = BattleActionType.Spawn,
        Attack = BattleActionType.Attack,
        Retreat = BattleActionType.Retreat,
        ActivateSupportTool = BattleActionType.SupportTool
    }
}
