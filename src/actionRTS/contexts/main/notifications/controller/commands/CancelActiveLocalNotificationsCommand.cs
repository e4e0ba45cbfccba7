/*
 * Cancels pending general local notifications. The main command reads every stored notification of
 * TYPE_OTHERS, cancels each one with the notification service by its stored Id, then deletes those
 * rows; retention notifications are left alone. The login and resume commands only dispatch the
 * cancel signal, which runs the main command.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.notifications.controller.signals;
using com.elroria.actionRTS.contexts.main.notifications.model.localData;
using com.elroria.actionRTS.contexts.main.notifications.model.dao;
using com.elroria.ggLog;
using Core.PushNotifications;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.notifications.controller.commands
{
    public class CancelActiveLocalNotificationsCommand : Command
    {
        [Inject]
        public INotificationDAO NotificationDAO { get; set; }

        [Inject]
        public INotificationService NotificationService { get; set; }

        public override void Execute()
        {
            List<LocalNotificationLocalData> notifications = this.NotificationDAO.GetLocalNofiticationsFromType(LocalNotificationLocalData.TYPE_OTHERS);
            // Cancellation uses the database row Id, which is the same Id passed to the service
            // when the notification was scheduled.
            for (int i = 0; i < notifications.Count; i++)
            {
                int id = notifications[i].Id;
                this.NotificationService.CancelLocalNotification(id);
                GGLog.Log(string.Format("Local notification canceled. Id: {0}", id), LogMessageType.GameLogic);
            }
            // Clearing the rows keeps the table in step with what is still scheduled.
            this.NotificationDAO.RemoveAllNotificationsFromType(LocalNotificationLocalData.TYPE_OTHERS);
        }
    }

    public class CancelActiveLocalNotificationsOnLoginCommand : Command
    {
        [Inject]
        public CancelActiveLocalNotificationsSignal CancelActiveLocalNotificationsSignal { get; set; }

        [Inject]
        public com.elroria.network.vos.NetworkLoginConfirmVO Params { get; set; }

        public override void Execute()
        {
            this.CancelActiveLocalNotificationsSignal.Dispatch();
        }
    }

    public class CancelActiveLocalNotificationsOnResumeCommand : Command
    {
        [Inject]
        public bool ApplicationPaused { get; set; }

        [Inject]
        public CancelActiveLocalNotificationsSignal CancelActiveLocalNotificationsSignal { get; set; }

        public override void Execute()
        {
            // A true flag means the app is going to the background, so cancelling happens only
            // when the app comes back and the flag is false.
            if (this.ApplicationPaused)
            {
                return;
            }

            this.CancelActiveLocalNotificationsSignal.Dispatch();
        }
    }
}
