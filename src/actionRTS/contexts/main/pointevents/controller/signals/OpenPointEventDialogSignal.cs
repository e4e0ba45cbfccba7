/*
 * Signal that carries one int, the id the event stream dialog reports when a row is clicked.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.pointevents.controller.signals
{
    public class OpenPointEventDialogSignal : Signal<int>
    {
    }
}
