namespace com.elroria.actionRTS.contexts.gameplay.enums
{
    /// <summary>
    /// Difficulty of a saga map stage; stored as an int in the battle log (NORMAL 0, HARD 1).
    /// </summary>
    public enum BattleDifficulty
    {
        None = -1,
        NORMAL = 0,
        HARD = 1
    }
}
