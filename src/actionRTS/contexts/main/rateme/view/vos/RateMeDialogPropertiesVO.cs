/*
 * Properties for the rate-me dialog, carrying the navigation callback into its mediator.
 */
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.contexts.main.rateme.view.vos
{
    public class RateMeDialogPropertiesVO : IScreenPropertiesVO
    {
        #region Injects

        public System.Action CallbackNavigationSystem { get; set; }

        #endregion
    }
}
