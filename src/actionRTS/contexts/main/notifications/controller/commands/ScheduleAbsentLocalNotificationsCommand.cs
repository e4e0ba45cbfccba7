/*
 * When the app is paused, gathers the notifications to show while the player is away and schedules
 * each of them. Listeners of the collect signal fill the shared VO's list during Dispatch, and the
 * loop then reads that list.
 */
using strange.extensions.command.impl;
using com.elroria.actionRTS.contexts.main.notifications.controller.signals;
using com.elroria.actionRTS.contexts.main.notifications.controller.signals.vos;

namespace com.elroria.actionRTS.contexts.main.notifications.controller.commands
{
    public class ScheduleAbsentLocalNotificationsCommand : Command
    {
        [Inject]
        public bool ApplicationPaused { get; set; }

        [Inject]
        public CollectAbsentLocalNotificationsSignal CollectAbsentLocalNotificationsSignal { get; set; }

        [Inject]
        public ScheduleLocalNotificationSignal ScheduleLocalNotificationSignal { get; set; }

        public override void Execute()
        {
            // On resume the flag is false and nothing is scheduled; the resume command cancels
            // instead.
            if (!this.ApplicationPaused)
            {
                return;
            }

            CollectAbsentLocalNotificationsVO collectAbsentLocalNotificationsVO = new CollectAbsentLocalNotificationsVO();
            this.CollectAbsentLocalNotificationsSignal.Dispatch(collectAbsentLocalNotificationsVO);
            
            for (int i = 0; i < collectAbsentLocalNotificationsVO.LocalNotifications.Count; i++)
            {
                ScheduleLocalNotificationVO scheduleLocalNotificationVO = collectAbsentLocalNotificationsVO.LocalNotifications[i];
                // Each entry goes through ScheduleLocalNotificationSignal, which runs
                // ScheduleLocalNotificationCommand for it.
                this.ScheduleLocalNotificationSignal.Dispatch(scheduleLocalNotificationVO);
            }
        }
    }
}
