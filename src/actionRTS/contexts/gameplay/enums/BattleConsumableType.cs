namespace com.elroria.actionRTS.contexts.gameplay.enums
{
    /// <summary>
    /// What a consumable equipped in a unit slot does in battle.
    /// </summary>
    public enum BattleConsumableType
    {
        UNKNOWN,
        UNIT_COMBAT_AMMO,
        UNIT_BOOSTER_FUEL,
        UNIT_BOOSTER_STEEL,
        UNIT_BOOSTER_UNIT_XP,
        UNIT_BOOSTER_PLAYER_XP,
        UNIT_BOOSTER_PVP_POINTS
    }
}
