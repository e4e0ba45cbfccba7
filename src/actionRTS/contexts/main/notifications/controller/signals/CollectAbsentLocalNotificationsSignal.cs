/*
 * Signal carrying a CollectAbsentLocalNotificationsVO, whose list listeners fill with
 * notifications to schedule while the app is paused.
 */
using com.elroria.actionRTS.contexts.main.notifications.controller.signals.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.notifications.controller.signals
{
    public class CollectAbsentLocalNotificationsSignal : Signal<CollectAbsentLocalNotificationsVO>
    {
        public CollectAbsentLocalNotificationsSignal() : base()
        {
        }
    }
}
