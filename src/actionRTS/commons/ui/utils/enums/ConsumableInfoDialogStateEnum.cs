namespace com.elroria.actionRTS.commons.ui.utils.enums
{
    /// <summary>What the consumable info dialog offers besides the information.</summary>
    public enum ConsumableInfoDialogStateEnum
    {
        InfoOnly,
        UseOrDeleteItem,
        BuyItem
    }
}
