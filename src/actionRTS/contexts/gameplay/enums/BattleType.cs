namespace com.elroria.actionRTS.contexts.gameplay.enums
{
    /// <summary>
    /// Kind of battle a gameplay scene runs. Stored as an int in the battle log (Pve 0, Pvp 1).
    /// </summary>
    public enum BattleType
    {
        Pve = 0,
        Pvp = 1,
        PvpReplay = 2,
        NONE = 3
    }
}
