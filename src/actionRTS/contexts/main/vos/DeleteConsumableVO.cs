namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Request to delete an amount of an item (by xml id) from the player's inventory.
    /// </summary>
    public class DeleteConsumableVO
    {
        public int XmlId { get; set; }

        public int Amount { get; set; }
    }
}
