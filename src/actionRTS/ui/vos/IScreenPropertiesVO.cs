namespace com.elroria.actionRTS.ui.vos
{
    /// <summary>
    /// Marks the contents handed to a dialog or panel when it opens or is updated.
    /// </summary>
    public interface IScreenPropertiesVO
    {
    }
}
