/*
 * Payload of OpenRateMeFeedbackDialogSignal, holding the navigation callback to pass on.
 */
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.contexts.main.rateme.view.vos
{
    public class OpenRateMeFeedbackDialogVO
    {
        #region Injects

        public System.Action CallbackNavigationSystem { get; set; }

        #endregion
    }
}
