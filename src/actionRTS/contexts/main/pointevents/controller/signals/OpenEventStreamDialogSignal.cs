/*
 * Payload-free signal that the point-event icon dispatches when clicked.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.pointevents.controller.signals
{
    public class OpenEventStreamDialogSignal : Signal
    {
    }
}
