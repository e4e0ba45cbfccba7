namespace com.elroria.actionRTS.contexts.gameplay.enums
{
    /// <summary>
    /// What a player level-up unlocks.
    /// </summary>
    public enum PlayerLevelUnlockType
    {
        NEW_BUILDING,
        UPGRADE,
        ADDITION
    }
}
