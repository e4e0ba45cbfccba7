/*
 * Schedules local notifications with the platform service. Each one first gets a database row
 * whose auto-incremented Id becomes the notification Id, so it can be cancelled later. The first
 * command localizes the title and message from the injected VO and schedules one TYPE_OTHERS
 * notification. The retention command replaces all retention notifications with seven new ones,
 * one per day.
 */
using System;
using Core.Localization;
using Core.PushNotifications;
using strange.extensions.command.impl;
using com.elroria.actionRTS.contexts.main.notifications.controller.signals.vos;
using com.elroria.actionRTS.contexts.main.notifications.model.dao;
using com.elroria.actionRTS.contexts.main.notifications.model.localData;
using com.elroria.ggLog;

namespace com.elroria.actionRTS.contexts.main.notifications.controller.commands
{
    public class ScheduleLocalNotificationCommand : Command
    {
        [Inject]
        public INotificationService NotificationService { get; set; }

        [Inject]
        public ScheduleLocalNotificationVO Params { get; set; }

        [Inject]
        public INotificationDAO NotificationDAO { get; set; }

        public override void Execute()
        {
            // Text IDs are lowercased before lookup, while the replacements are passed as given.
            string title = Localize.Text(this.Params.Title.TextId.ToLower(), this.Params.Title.Replacements);
            string message = Localize.Text(this.Params.Message.TextId.ToLower(), this.Params.Message.Replacements);

            // The row is inserted first because its Id is needed as the notification Id.
            LocalNotificationLocalData localData = this.NotificationDAO.CreateLocalNotification(LocalNotificationLocalData.TYPE_OTHERS);
            
            this.NotificationService.ScheduleDelayedLocalNotification(message, this.Params.Delay, title, (int)this.Params.Recurrence, localData.Id);
            
            GGLog.Log(string.Format("Local notification scheduled. Id: {0}, Title: {1}, Message: {2}, Delay: {3}s", localData.Id, title, message, this.Params.Delay), LogMessageType.GameLogic);
        }
    }

    public class ScheduleRetentionLocalNotificationsCommand : Command
    {
        [Inject]
        public INotificationDAO NotificationDAO { get; set; }
        
        [Inject]
        public INotificationService NotificationService { get; set; }
        
        public override void Execute()
        {
            // Cancels and deletes the existing retention notifications before scheduling new ones,
            // so running this again leaves seven rows rather than a growing set.
            var notifications = this.NotificationDAO.GetLocalNofiticationsFromType(LocalNotificationLocalData.TYPE_RETENTION);
            for (int i = 0; i < notifications.Count; i++)
            {
                int id = notifications[i].Id;
                this.NotificationService.CancelLocalNotification(id);
            }
            this.NotificationDAO.RemoveAllNotificationsFromType(LocalNotificationLocalData.TYPE_RETENTION);

            // Day keys run from day1 to day7, and the delay is (i+1) days in seconds: i = 0 gives
            // 86400 and i = 6 gives 604800, each with recurrence 0.
            for (int i = 0; i < 7; i++)
            {
                string title = Localize.Text("localnotification_retention_day" + (i+1) + "_title");
                string message = Localize.Text("localnotification_retention_day" + (i+1) + "_content");
                
                LocalNotificationLocalData localDataRetention = this.NotificationDAO.CreateLocalNotification(LocalNotificationLocalData.TYPE_RETENTION);

                this.NotificationService.ScheduleDelayedLocalNotification(message, (i+1) * 24 * 60 * 60 , title, 0, localDataRetention.Id);
                GGLog.Log(string.Format("Local notification scheduled. Id: {0}, Title: {1}, Message: {2}, Delay: {3} d", localDataRetention.Id, title, message, i+1), LogMessageType.GameLogic);
            }
        }
    }
}
