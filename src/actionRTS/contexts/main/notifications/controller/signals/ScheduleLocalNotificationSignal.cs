/*
 * Signal carrying one ScheduleLocalNotificationVO; each dispatch runs the command that schedules
 * that notification.
 */
using com.elroria.actionRTS.contexts.main.notifications.controller.signals.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.notifications.controller.signals
{
    public class ScheduleLocalNotificationSignal : Signal<ScheduleLocalNotificationVO>
    {
        public ScheduleLocalNotificationSignal() : base()
        {
        }
    }
}
