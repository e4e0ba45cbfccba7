/*
 * Sets up the main context's app-wide wiring through the Strange IoC binders. SetupBindings makes
 * each listed signal, service and model a single shared instance, marked cross-context so other
 * contexts that inject it get the same object. SetupCommandBindings then maps some of those
 * signals to commands that run when the signal is dispatched. Signals with no command mapping,
 * such as the level-up, quest, mailbox and prime-day event signals, only reach code that adds
 * listeners to the shared instance. Both overrides call their StrangeConfig base before adding
 * their own bindings.
 */
#region using

using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.controller.services.impl;
using com.elroria.actionRTS.contexts.main.controller.commands;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.services.impl;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.view.signals;
using com.elroria.actionRTS.contexts.main.model.impl;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.actionRTS.contexts.main.services.impl;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.commons.services;
using com.elroria.actionRTS.commons.services.impl;
using com.elroria.actionRTS.contexts.main.startup.commands;
using com.elroria.actionRTS.input;
using com.elroria.actionRTS.input.impl;
using com.elroria.actionRTS.strangeioc;
using com.elroria.actionRTS.utils.services;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using BackButtonPressedSignal = com.elroria.actionRTS.contexts.main.controller.signals.BackButtonPressedSignal;

#endregion using

namespace com.elroria.actionRTS.contexts.main.config
{
    public class MainContextCoreConfig : StrangeConfig 
    {
        public MainContextCoreConfig()
        {
        }

#region Config Bindings

        /// <summary>
        /// A Bind&lt;T&gt;().ToSingleton() with no To&lt;&gt; binds the signal type to itself.
        /// Every injection of that type then gets one object, so a Dispatch on it reaches every
        /// listener and command registered on that same instance.
        /// </summary>
        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            // Runs first so that whatever StrangeConfig registers is kept; leaving out this call
            // would drop those bindings for this context.
            base.SetupBindings(injectionBinder);

            // CrossContext puts the binding in the injector shared between contexts. Code outside
            // the main context can then inject the very instance that BackButtonPressedCommand is
            // mapped to below.
            injectionBinder.Bind<BackButtonPressedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SceneLoadedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<LoadSceneSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<LoadPreviousSceneSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<LoadFirstSceneSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ApplicationPausedSignal>().ToSingleton().CrossContext();

            // Consumers ask for IServerTimeService and receive one ServerTimeService. Changing the
            // implementation only means changing this To<>.
            injectionBinder.Bind<IServerTimeService>().To<ServerTimeService>().ToSingleton().CrossContext();

            // One coroutine host for services, commands and the connection, living across scenes.
            injectionBinder.Bind<IRoutineRunner>().To<RoutineRunner>().ToSingleton().CrossContext();

            // ShowMeSignal and ShowMeQuestSignal each get a command below, while IShowMeService is
            // a shared singleton those commands or other code can inject.
            injectionBinder.Bind<ShowMeSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowMeQuestSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<IShowMeService>().To<ShowMeService>().ToSingleton().CrossContext();

            injectionBinder.Bind<IInputManager>().To<InputManager>().ToSingleton().CrossContext();

            // Everything that injects ISceneModel shares this one SceneModel. That includes the
            // scene-loading commands mapped below in SetupCommandBindings.
            injectionBinder.Bind<ISceneModel>().To<SceneModel>().ToSingleton().CrossContext();

            injectionBinder.Bind<IServerSyncService>().To<ServerSyncService>().ToSingleton().CrossContext();

            injectionBinder.Bind<IUserPrefsService>().To<UserPrefsService>().ToSingleton().CrossContext();

            injectionBinder.Bind<GameJoinedSignal>().ToSingleton().CrossContext();

            //Model
            injectionBinder.Bind<IDeviceInfoModel>().Bind<IDeviceInfoModelModifier>().To<DeviceInfoModel>().ToSingleton().CrossContext();
            // Chaining two Bind calls before To<> makes ISessionModel and ISessionModelModifier
            // resolve to the same SessionModel instance. A change made through the modifier
            // interface is therefore visible to code holding ISessionModel; DeviceInfoModel above
            // is bound the same way.
            injectionBinder.Bind<ISessionModel>().Bind<ISessionModelModifier>().To<SessionModel>().ToSingleton().CrossContext();

            injectionBinder.Bind<IContextMenuService>().To<ContextMenuService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IFloatingNumberService>().To<FloatingNumberService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IItemShopService>().To<ItemShopService>().ToSingleton().CrossContext();

            injectionBinder.Bind<IGoogleGameServicesService>().To<GoogleGameServicesService>().ToSingleton().CrossContext();

            // PlayerLevelUpEventSignal and UnitLevelUpEventSignal get no command below, so they
            // only notify listeners. The Check and UpdateLastSeen signals next to them are mapped
            // to commands.
            injectionBinder.Bind<PlayerLevelUpEventSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UnitLevelUpEventSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CheckPlayerLevelUpSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CheckUnitLevelUpSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UpdateLastSeenLevelUpSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UpdateLastSeenUnitLevelUpSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<CheckCompletedQuestLogQuestsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestsCompletedEventSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestsUpdatedEventSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<MailboxUpdatedEventSignal>().ToSingleton().CrossContext();

            // HardCurrencyAddedSignal has no command mapping here and only reaches listeners added
            // to its shared instance.
            injectionBinder.Bind<HardCurrencyAddedSignal>().ToSingleton().CrossContext();

            // The three Check signals run commands below; the three EventSignal types that follow
            // do not, and serve only as broadcast points.
            injectionBinder.Bind<CheckPrimeTimeSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CheckPrimeDaysSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CheckPrimeDayRewardsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PrimeDaysEventSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PrimeDayRewardsEventSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PrimeTimeEventSignal>().ToSingleton().CrossContext();

            // ResourcesChangedSignal and ResourcesChangedProxySignal are separate singletons
            // without commands. Dispatching one does not fire listeners of the other.
            injectionBinder.Bind<ResourcesChangedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ResourcesChangedProxySignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<CheckUnitXpItemAvailableSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SetStoragePackageAsSeenSignal>().ToSingleton().CrossContext();

            // The request signal runs GetAllPlayerInventoryItemsCommand below. The Confirm signal
            // has no command here and only reaches listeners.
            injectionBinder.Bind<GetAllPlayerInventoryItemsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetAllPlayerInventoryItemsConfirmSignal>().ToSingleton().CrossContext();

            // Authenticate, SaveGame and SignOut each come as a request plus a Confirm signal;
            // only the requests are mapped to commands. ShowAchievementsUI has no Confirm
            // counterpart.
            injectionBinder.Bind<GoogleGameServiceAuthenticateSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GoogleGameServiceAuthenticateConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GoogleGameServiceSaveGameSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GoogleGameServiceSaveGameConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GoogleGameServiceSignOutSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GoogleGameServiceSignOutConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GoogleGameServiceShowAchievementsUISignal>().ToSingleton().CrossContext();
        }

#endregion Config Bindings

#region Config Commands

        /// <summary>
        /// With Strange's default settings a new command object is built for each dispatch. Any
        /// state that must outlive one run therefore belongs in the singleton services and models
        /// bound above.
        /// </summary>
        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            // Keeps the base class's command mappings before adding this context's own.
            base.SetupCommandBindings(commandBinder);

            commandBinder.Bind<BackButtonPressedSignal>().To<BackButtonPressedCommand>();

            // Each Google Game Services request signal maps to its own command; their Confirm
            // signals stay unmapped.
            commandBinder.Bind<GoogleGameServiceAuthenticateSignal>().To<GoogleGameServiceAuthenticateCommand>();
            commandBinder.Bind<GoogleGameServiceSaveGameSignal>().To<GoogleGameServiceSaveGameCommand>();
            commandBinder.Bind<GoogleGameServiceSignOutSignal>().To<GoogleGameServiceSignOutCommand>();
            commandBinder.Bind<GoogleGameServiceShowAchievementsUISignal>().To<GoogleGameServiceShowAchievementsUICommand>();

            // LoadSceneSignal, LoadPreviousSceneSignal and SceneLoadedSignal were bound
            // cross-context above. Dispatching them from another context reaches these commands.
            commandBinder.Bind<LoadSceneSignal>().To<LoadSceneCommand>();
            commandBinder.Bind<LoadPreviousSceneSignal>().To<LoadPreviousSceneCommand>();
            commandBinder.Bind<SceneLoadedSignal>().To<SceneLoadedCommand>();

            commandBinder.Bind<LoadFirstSceneSignal>().To<LoadFirstSceneCommand>();

            commandBinder.Bind<ApplicationPausedSignal>().To<ApplicationPausedCommand>();

            commandBinder.Bind<CheckPlayerLevelUpSignal>().To<CheckPlayerLevelUpCommand>();
            commandBinder.Bind<CheckUnitLevelUpSignal>().To<CheckUnitLevelUpCommand>();
            commandBinder.Bind<UpdateLastSeenLevelUpSignal>().To<UpdateLastSeenLevelUpCommand>();
            commandBinder.Bind<UpdateLastSeenUnitLevelUpSignal>().To<UpdateLastSeenUnitLevelUpCommand>();

            commandBinder.Bind<CheckCompletedQuestLogQuestsSignal>().To<CheckCompletedQuestLogQuestsCommand>();

            // Once() removes this mapping after its first dispatch. GameJoinedCommand therefore
            // runs a single time, and later GameJoinedSignal dispatches reach only listeners.
            commandBinder.Bind<GameJoinedSignal>().To<GameJoinedCommand>().Once();

            commandBinder.Bind<CheckPrimeTimeSignal>().To<CheckPrimeTimeCommand>();
            commandBinder.Bind<CheckPrimeDaysSignal>().To<CheckPrimeDaysCommand>();
            commandBinder.Bind<CheckPrimeDayRewardsSignal>().To<CheckPrimeDayRewardsCommand>();

            commandBinder.Bind<ShowMeSignal>().To<ShowMeCommand>();
            commandBinder.Bind<ShowMeQuestSignal>().To<ShowMeQuestCommand>();

            // SetStoragePackageAsSeenSignal and GetAllPlayerInventoryItemsSignal are the last
            // mapped signals. CheckUnitXpItemAvailableSignal, bound beside them above, has no
            // command.
            commandBinder.Bind<SetStoragePackageAsSeenSignal>().To<SetStoragePackageAsSeenCommand>();

            commandBinder.Bind<GetAllPlayerInventoryItemsSignal>().To<GetAllPlayerInventoryItemsCommand>();
        }

#endregion Config Commands
    }
}
