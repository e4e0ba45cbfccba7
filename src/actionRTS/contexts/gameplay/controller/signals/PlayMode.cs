namespace com.elroria.actionRTS.contexts.gameplay.controller.signals
{
    /// <summary>
    /// The battle types as stored in the battle log (BattleLogLocalData.BattleType).
    /// </summary>
    public static class PlayMode
    {
        public const int PvE = (int)enums.BattleType.Pve;
        public const int PvP = (int)enums.BattleType.Pvp;
    }
}
