/*
 * Registers the notification signals and DAO with the injector and ties signals to the commands
 * that schedule and cancel local notifications. The three signals and the DAO are bound as
 * cross-context singletons, so every context shares one instance of each.
 */
using com.elroria.actionRTS.strangeioc;

using strange.extensions.command.api;
using strange.extensions.injector.api;

using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.notifications.controller.commands;
using com.elroria.actionRTS.contexts.main.notifications.controller.signals;
using com.elroria.actionRTS.contexts.main.notifications.model.dao;
using com.elroria.actionRTS.contexts.main.notifications.model.dao.impl;
using com.elroria.network.signals;

namespace com.elroria.actionRTS.contexts.main.notifications.config
{
    public class NotificationConfig : StrangeConfig
    {
        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<ScheduleLocalNotificationSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CollectAbsentLocalNotificationsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CancelActiveLocalNotificationsSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<INotificationDAO>().To<NotificationDAO>().ToSingleton().CrossContext();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {            
            commandBinder.Bind<ScheduleLocalNotificationSignal>().To<ScheduleLocalNotificationCommand>();
            // GetBinding attaches to the existing ApplicationPausedSignal binding instead of
            // creating a new one. Both this command and the resume command run on that signal, and
            // each checks the paused flag to decide whether it acts.
            commandBinder.GetBinding<ApplicationPausedSignal>().To<ScheduleAbsentLocalNotificationsCommand>();
            commandBinder.Bind<CancelActiveLocalNotificationsSignal>().To<CancelActiveLocalNotificationsCommand>();
            commandBinder.GetBinding<ApplicationPausedSignal>().To<CancelActiveLocalNotificationsOnResumeCommand>();
            // Logging in also clears the pending general notifications.
            commandBinder.GetBinding<ClientLoggedInSignal>().To<CancelActiveLocalNotificationsOnLoginCommand>();
        }
    }
}
