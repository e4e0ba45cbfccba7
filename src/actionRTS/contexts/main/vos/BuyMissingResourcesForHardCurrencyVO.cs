namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Request to buy the missing fuel and steel for hard currency. TotalHardCurrencyAmount is the
    /// price the client computed for both, checked against the player's balance before sending.
    /// </summary>
    public class BuyMissingResourcesForHardCurrencyVO
    {
        public int BuyFuelAmount { get; set; }

        public int BuySteelAmount { get; set; }

        public long TotalHardCurrencyAmount { get; set; }
    }
}
