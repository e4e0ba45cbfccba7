/*
 * Strange signal type that passes a single int to its listeners.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.commons.ui.signals
{
    public class OpenInboxMessageDialogSignal : Signal<int>
    {
    }
}
