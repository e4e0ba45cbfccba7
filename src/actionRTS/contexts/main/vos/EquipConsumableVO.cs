namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Request to put a consumable into a unit's slot. An Amount of 0 equips as much as the
    /// inventory holds, up to the consumable's default stack size.
    /// </summary>
    public class EquipConsumableVO
    {
        public int UnitEntityId { get; set; }

        public int ConsumableLevelId { get; set; }

        public int Amount { get; set; }
    }
}
