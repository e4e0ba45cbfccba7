/*
 * Adds gameplay core bindings on top of the common core config. It binds five services and four
 * signals as singletons, three signals to commands, and three views to mediators. Each override
 * calls its base version first, so the common bindings are kept.
 */
using com.elroria.actionRTS.contexts.common.config;
using com.elroria.actionRTS.contexts.gameplay.controller.commands;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.controller.services.impl;
using com.elroria.actionRTS.contexts.gameplay.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.signals;
using com.elroria.actionRTS.contexts.gameplay.view.mediators;
using com.elroria.actionRTS.contexts.gameplay.view.mediators.map;
using com.elroria.actionRTS.contexts.gameplay.view.mediators.navigation;
using com.elroria.actionRTS.contexts.gameplay.view.signals;
using com.elroria.actionRTS.contexts.gameplay.view.views;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using com.elroria.actionRTS.contexts.main.controller.commands;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.view.signals;
using com.elroria.actionRTS.navigation.view.views;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace com.elroria.actionRTS.contexts.gameplay.config
{
    public class GameplayCoreConfig : CommonCoreConfig
    {
        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            base.SetupBindings(injectionBinder);

            // Each service interface resolves to one shared instance, so every injection site in
            // the context sees the same state.
            injectionBinder.Bind<IMapService>().To<MapService>().ToSingleton();
            injectionBinder.Bind<IBattleService>().To<BattleService>().ToSingleton();
            injectionBinder.Bind<IPathFindingService>().To<DefaultPathFindingService>().ToSingleton();
            injectionBinder.Bind<IResourcesService>().To<BattleResourcesService>().ToSingleton();
            injectionBinder.Bind<IReplayService>().To<ReplayService>().ToSingleton();

            // Signals are singletons so that a dispatcher and its listeners inject the same
            // instance; separate instances would not reach each other.
            injectionBinder.Bind<ModelInfoReadySignal>().ToSingleton();
            injectionBinder.Bind<GetMapModelSignal>().ToSingleton();
            injectionBinder.Bind<GetMapModelConfirmSignal>().ToSingleton();
            injectionBinder.Bind<ShowUISignal>().ToSingleton();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);

            // With Once, StrangeIoC removes this binding after the first dispatch, so only the
            // first GetMapModelSignal runs GetMapModelCommand.
            commandBinder.Bind<GetMapModelSignal>()
                .To<GetMapModelCommand>()
                .Once();
            // These two bindings stay in place and run their command on every dispatch.
            commandBinder.Bind<ShowUISignal>().To<ShowUICommand>();
            commandBinder.Bind<ResourcesChangedProxySignal>().To<ResourcesChangedProxyCommand>();
        }

        protected override void SetupMediatorBindings(IMediationBinder mediationBinder)
        {
            base.SetupMediatorBindings(mediationBinder);

            mediationBinder.Bind<GameplayView>().To<GameplayMediator>();
            mediationBinder.Bind<NavigationHandlerView>().To<GamePlayNavigationHandlerMediator>();
            mediationBinder.Bind<IMapView>().To<MapMediator>();
        }
    }
}
