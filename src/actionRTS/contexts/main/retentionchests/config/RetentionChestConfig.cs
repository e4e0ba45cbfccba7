/*
 * Sets up the retention chest feature. The service and all its signals are bound as singletons
 * shared across contexts. Each request-style signal is bound to its command: opening the dialog,
 * fetching the quest chest, and collecting or fetching the PvP chest through server commands. The
 * shared local-notification collection signal also runs this feature's contributor, and two cheat
 * signals are bound to their commands.
 */
using com.elroria.actionRTS.contexts.main.notifications.controller.signals;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.commands;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.commands.cheats;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.services;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.signals;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.signals.cheats;
using com.elroria.actionRTS.contexts.main.retentionchests.view.mediators;
using com.elroria.actionRTS.contexts.main.retentionchests.view.views;
using com.elroria.actionRTS.strangeioc;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace com.elroria.actionRTS.contexts.main.retentionchests.config
{
    public class RetentionChestConfig : StrangeConfig
    {
        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            // CrossContext makes this one service instance injectable in other StrangeIoC contexts
            // as well.
            injectionBinder.Bind<IRetentionChestService>()
                .To<RetentionChestService>()
                .ToSingleton()
                .CrossContext();

            injectionBinder.Bind<OpenRetentionChestDialogSignal>()
                .ToSingleton()
                .CrossContext();

            injectionBinder.Bind<GetRetentionChestQuestSignal>()
                .ToSingleton()
                .CrossContext();

            // The confirm signals get no command binding here. They are bound so the server
            // commands and other listeners share the same instance.
            injectionBinder.Bind<GetRetentionChestQuestConfirmSignal>()
                .ToSingleton()
                .CrossContext();

            injectionBinder.Bind<CollectPvpRetentionChestSignal>()
                .ToSingleton()
                .CrossContext();

            injectionBinder.Bind<CollectPvpRetentionChestConfirmSignal>()
                .ToSingleton()
                .CrossContext();

            injectionBinder.Bind<GetPvpRetentionChestSignal>()
                .ToSingleton()
                .CrossContext();

            injectionBinder.Bind<GetPvpRetentionChestConfirmSignal>()
                .ToSingleton()
                .CrossContext();
        }
        
        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            commandBinder.Bind<OpenRetentionChestDialogSignal>().To<OpenRetentionChestDialogCommand>();
            commandBinder.Bind<GetRetentionChestQuestSignal>().To<GetRetentionChestQuestCommand>();
            // The PvP collect and fetch signals run server commands rather than local logic.
            commandBinder.Bind<CollectPvpRetentionChestSignal>().To<CollectPvpRetentionChestServerCommand>();
            commandBinder.Bind<GetPvpRetentionChestSignal>().To<GetPvpRetentionChestServerCommand>();

            // This signal belongs to the notifications feature. Binding it here adds the retention
            // chest notification whenever it is dispatched.
            commandBinder.Bind<CollectAbsentLocalNotificationsSignal>()
                .To<CollectLocalNotificationForRetentionChestsCommand>();

            // The cheat signals are bound like the others, with nothing here limiting when they
            // can be dispatched.
            commandBinder.Bind<CheatPvpRetentionChestSetTimeSignal>()
                .To<CheatPvpRetentionChestSetTimeCommand>();
    
            commandBinder.Bind<CheatPvpRetentionChestSetStarsSignal>()
                .To<CheatPvpRetentionChestSetStarsCommand>();
        }
    }
}
