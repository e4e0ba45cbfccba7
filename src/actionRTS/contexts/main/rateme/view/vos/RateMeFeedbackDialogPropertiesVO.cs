/*
 * Properties for the rate-me feedback dialog, carrying the navigation callback into its mediator.
 */
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.contexts.main.rateme.view.vos
{
    public class RateMeFeedbackDialogPropertiesVO : IScreenPropertiesVO
    {
        #region Injects

        public System.Action CallbackNavigationSystem { get; set; }

        #endregion
    }
}
