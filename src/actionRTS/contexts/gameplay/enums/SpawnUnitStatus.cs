namespace com.elroria.actionRTS.contexts.gameplay.enums
{
    /// <summary>
    /// Result of trying to put a unit on the map.
    /// </summary>
    public enum SpawnUnitStatus
    {
        None,
        SpawnSuccess,
        SpawnFailure,
        NotEnoughFuel,
        NotEnoughHardCurrency,
        ErrorInvalidUnit,
        ErrorInvalidSpawnPoint,
        ErrorSpawnPointBlocked,
        ErrorSpawnLimitReached
    }
}
