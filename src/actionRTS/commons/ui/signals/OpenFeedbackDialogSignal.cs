/*
 * Strange signal carrying an OpenFeedbackDialogVO with its single callback action.
 */
using com.elroria.actionRTS.commons.ui.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.commons.ui.signals
{
    public class OpenFeedbackDialogSignal : Signal<OpenFeedbackDialogVO>
    {
    }
}
