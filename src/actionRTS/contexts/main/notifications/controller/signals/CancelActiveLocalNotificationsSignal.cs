/*
 * Parameterless signal that, when dispatched, triggers cancellation of pending general local
 * notifications.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.notifications.controller.signals
{
    public class CancelActiveLocalNotificationsSignal : Signal
    {
        public CancelActiveLocalNotificationsSignal() : base()
        {
        }
    }
}
