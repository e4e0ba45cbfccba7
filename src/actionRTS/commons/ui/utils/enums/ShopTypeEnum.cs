namespace com.elroria.actionRTS.commons.ui.utils.enums
{
    /// <summary>Tab the shop dialog opens on.</summary>
    public enum ShopTypeEnum
    {
        HardCurrencyShop,
        ItemShop
    }
}
