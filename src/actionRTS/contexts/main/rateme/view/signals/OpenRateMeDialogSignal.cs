/*
 * Signal whose only payload is the navigation callback passed on to the rate-me dialog.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.rateme.view.signals
{
    public class OpenRateMeDialogSignal : Signal<System.Action> // Callback
    {
    }
}
