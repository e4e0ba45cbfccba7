/*
 * Describes one local notification to schedule: delay in seconds, localizable title and message,
 * and recurrence.
 */
using com.elroria.actionRTS.localization.vos;

namespace com.elroria.actionRTS.contexts.main.notifications.controller.signals.vos
{
    public class ScheduleLocalNotificationVO
    {
        public long Delay { get; set; }
        public TextLocalizeVO Message { get; set; }
        public NotificationRecurrenceEnum Recurrence { get; set; }
        public TextLocalizeVO Title { get; set; }
    }
}
