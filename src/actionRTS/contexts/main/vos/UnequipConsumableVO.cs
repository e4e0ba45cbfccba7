namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Request to take a consumable out of a unit's slot, back into the inventory.
    /// </summary>
    public class UnequipConsumableVO
    {
        public int UnitEntityId { get; set; }

        public int ConsumableLevelId { get; set; }
    }
}
