namespace com.elroria.actionRTS.contexts.gameplay.enums
{
    /// <summary>
    /// Outcome of a battle as far as the client knows it.
    /// </summary>
    public enum BattleState
    {
        None,
        InProgress,
        PlayerWon,
        PlayerLost,
        InvalidBattle,
        UnsyncedBattle,
        GeneralError,
        OfflineError
    }
}
