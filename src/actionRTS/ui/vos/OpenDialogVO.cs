namespace com.elroria.actionRTS.ui.vos
{
    /// <summary>
    /// A dialog to open (or an open one): identifier, contents and whether the back button may close
    /// it.
    /// </summary>
    public class OpenDialogVO : AScreenVO
    {
        public OpenDialogVO(ScreenIdentifier id) : this(id, null)
        {
        }

        public OpenDialogVO(ScreenIdentifier id, IScreenPropertiesVO properties) : this(id, properties, true)
        {
        }

        public OpenDialogVO(ScreenIdentifier id, IScreenPropertiesVO properties, bool backButtonCloseable) : base(id, properties)
        {
            BackButtonCloseable = backButtonCloseable;
        }

        public bool BackButtonCloseable { get; set; }

        /// <summary>Takes over the contents of another VO for the same dialog.</summary>
        public void ReplaceContents(OpenDialogVO other)
        {
            Properties = other.Properties;
            BackButtonCloseable = other.BackButtonCloseable;
        }
    }
}
