/*
 * Lists the icons that can be shown with a floating number.
 */
namespace com.elroria.actionRTS.commons.constants
{
    /// <summary>Icon shown next to a floating number.</summary>
    public enum FloatingNumberIcon
    {
        /// <summary>
        /// None is the first member, so it is the enum's default value.
        /// </summary>
        None,
        SoftCurrency,
        HardCurrency,
        Fuel,
        Steel,
        Health,
        Diamonds,
        SupportPoints,
        UnitXp,
        StarGold,
        StarSilver,
        StarPvP,
        StarRed,
        StarWhite,
        StarYellow
    }
}
