namespace com.elroria.actionRTS.commons.ui.utils.enums
{
    /// <summary>How a consumable item view presents its item.</summary>
    public enum ConsumableItemViewStateEnum
    {
        IconOnly,
        IconAndAmount,
        Equippable,
        Shop
    }
}
