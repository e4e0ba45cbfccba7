namespace com.elroria.actionRTS.commons.constants
{
    /// <summary>Whether a floating number shows a gain or a loss.</summary>
    public enum FloatingNumberType
    {
        Positive,
        Negative
    }
}
