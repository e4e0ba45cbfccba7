/*
 * Signal carrying the navigation callback that the feedback dialog's command reads.
 */
using com.elroria.actionRTS.contexts.main.rateme.view.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.rateme.view.signals
{
    public class OpenRateMeFeedbackDialogSignal : Signal<OpenRateMeFeedbackDialogVO>
    {
    }
}
