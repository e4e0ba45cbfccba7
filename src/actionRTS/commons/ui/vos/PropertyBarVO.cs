namespace com.elroria.actionRTS.commons.ui.vos
{
    /// <summary>
    /// Value and bounds for a UI progress bar; Value is expected to lie between MinValue and
    /// MaxValue.
    /// </summary>
    public class PropertyBarVO
    {
        /// <summary>
        ///     Maximum value to be displaed on the UI..
        /// </summary>
        public long MaxValue;

        /// <summary>
        /// Minimum value to be dispalyed on the UI..
        /// </summary>
        public long MinValue;

        /// <summary>
        /// value to be dispalyed on the UI..
        /// </summary>
        public long Value;
    }
}
