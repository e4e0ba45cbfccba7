/*
 * Extends the common core configuration with the saga map context's own bindings: a singleton
 * resources service, three signals injected as singletons, five signal-to-command mappings and two
 * view-to-mediator mappings. Each Setup method calls its base first, so the common bindings are in
 * place before the saga map ones are added. Dispatching StartBattleSignal runs StartBattleCommand,
 * which reports back on the singleton StartBattleConfirmSignal. Dispatching OpenStageDialogSignal
 * runs OpenStageDialogCommand.
 */
using com.elroria.actionRTS.contexts.main.controller.signals;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using strange.extensions.signal.api;
using strange.extensions.signal.impl;
using com.elroria.actionRTS.contexts.common.config;
using strange.extensions.dispatcher.eventdispatcher.api;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.services.impl;
using com.elroria.actionRTS.contexts.sagamap.view.signals;
using com.elroria.actionRTS.contexts.sagamap.controller.signals;
using com.elroria.actionRTS.contexts.sagamap.view.views.sagamap;
using com.elroria.actionRTS.contexts.sagamap.view.mediators.sagamap;
using com.elroria.actionRTS.navigation.view.views;
using com.elroria.actionRTS.contexts.sagamap.view.mediators.navigation;
using com.elroria.actionRTS.contexts.main.controller.commands;
using com.elroria.actionRTS.contexts.sagamap.controller.commands;
using com.elroria.actionRTS.contexts.main.view.signals;
using com.elroria.network.signals;

namespace com.elroria.actionRTS.contexts.sagamap.config
{
  public class SagaMapCoreConfig : CommonCoreConfig
  {
    
    public SagaMapCoreConfig() 
    {
    
    }
    

    protected override void SetupBindings(IInjectionBinder injectionBinder)
    {
      base.SetupBindings(injectionBinder);

      //Services
      injectionBinder.Bind<IResourcesService>().To<ResourcesService>().ToSingleton();

      //Signals
      injectionBinder.Bind<StartBattleSignal>().ToSingleton();
      // Because the confirm signal is a singleton, the command that dispatches it and any listener
      // share one instance. A new instance per injection would never reach those listeners.
      injectionBinder.Bind<StartBattleConfirmSignal>().ToSingleton();
      injectionBinder.Bind<OpenStageDialogSignal>().ToSingleton();
    }

    protected override void SetupCommandBindings(ICommandBinder commandBinder)
    {
      base.SetupCommandBindings(commandBinder);

      // StrangeIoC injects each value dispatched with the signal into the bound command by type.
      // This is how StartBattleCommand receives its level id and difficulty.
      commandBinder.Bind<StartBattleSignal>().To<StartBattleCommand>();
      commandBinder.Bind<ClientReconnectionFailedSignal>().To<ShowDisconnectionDialogCommand>();
      commandBinder.Bind<CheckUnitXpItemAvailableSignal>().To<CheckUnitXpItemAvailableCommand>();
      commandBinder.Bind<OpenStageDialogSignal>().To<OpenStageDialogCommand>();
      commandBinder.Bind<ResourcesChangedProxySignal>().To<ResourcesChangedProxyCommand>();
    }

    protected override void SetupMediatorBindings(IMediationBinder mediationBinder)
    {
      base.SetupMediatorBindings(mediationBinder);

      // A mediator is created and injected for each SagaMapView that appears under this context,
      // and the same holds for the navigation handler view.
      mediationBinder.Bind<SagaMapView>().To<SagaMapMediator>();
      mediationBinder.Bind<NavigationHandlerView>().To<SagaMapNavigationHandlerMediator>();
    }

  }
}
