/*
 * Gets the notification service from Modularity, binds that instance cross-context so other
 * contexts can inject it, and enables it.
 */
using Core.Modularity;
using Core.PushNotifications;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.startup.commands.core
{
	public class NotificationServiceInitCommand : Command
    {
		public override void Execute()
        {
            INotificationService notificationService = Modularity.GetService<INotificationService>();
            injectionBinder.Bind<INotificationService>().To(notificationService).CrossContext();
            notificationService.Enable();
        }
    }
}
