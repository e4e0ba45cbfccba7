namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Request to buy consumable packages for hard currency. BuyHardCurrencyCost is the total price
    /// (unit price times count), checked against the player's balance before sending.
    /// </summary>
    public class BuyConsumableVO
    {
        public int BuyConsumablePackageId { get; set; }

        public int BuyPackageCount { get; set; }

        public long BuyHardCurrencyCost { get; set; }
    }
}
