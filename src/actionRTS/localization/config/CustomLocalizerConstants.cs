using com.elroria.actionRTS.localization.vos;

namespace com.elroria.actionRTS.localization.config
{

    /// <summary>
    /// Delegates that turn a localize value object into display text.
    /// </summary>
    public static class CustomLocalizerConstants
    {
        public delegate string OnUpdateDelegate(ILocalizeVO vo);

        /// <summary>
        /// Default behaviour just display the exact text id as is.
        /// </summary>
        public static string DisplayTextIdAsIs(ILocalizeVO vo)
        {
            // The hard cast throws InvalidCastException if vo is not a TextLocalizeVO.
            return ((TextLocalizeVO)vo).TextId;
        }
    }
}
