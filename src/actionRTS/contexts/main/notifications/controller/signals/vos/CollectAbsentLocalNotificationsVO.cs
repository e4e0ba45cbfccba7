/*
 * Collector passed through the collect signal; the list starts empty and only its contents change,
 * since the setter is private.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.notifications.controller.signals.vos
{
    public class CollectAbsentLocalNotificationsVO
    {
        public IList<ScheduleLocalNotificationVO> LocalNotifications { get; private set; }

        public CollectAbsentLocalNotificationsVO()
        {
            this.LocalNotifications = new List<ScheduleLocalNotificationVO>();
        }
    }
}
