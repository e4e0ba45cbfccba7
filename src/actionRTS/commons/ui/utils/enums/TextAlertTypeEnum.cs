namespace com.elroria.actionRTS.commons.ui.utils.enums
{
    /// <summary>
    /// Style of a text alert. The panel has three looks (Info, Warn, Special); the other names
    /// are the looks callers pick them by.
    /// </summary>
    public enum TextAlertTypeEnum
    {
        Info = 0,
        Warn = 1,
        Special = 2,

        Information = Info,
        General = Info,
        Localized = Info,
        Negative = Warn,
        NotEnoughInformationTakenButton = Warn,
        PositiveAlert = Special
    }
}
