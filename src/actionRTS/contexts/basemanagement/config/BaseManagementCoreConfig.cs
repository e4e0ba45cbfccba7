/*
 * Extends the common core config for base management. It binds a resources service and several
 * signals as singletons and connects signals to commands. It also pairs the base management and
 * navigation views with their mediators. Each override calls its base first, so the shared
 * bindings remain and these are added on top.
 */
using com.elroria.actionRTS.contexts.basemanagement.controller.commands;
using com.elroria.actionRTS.contexts.basemanagement.controller.signals;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.basemanagement;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.navigation;
using com.elroria.actionRTS.contexts.basemanagement.view.signals;
using com.elroria.actionRTS.contexts.basemanagement.view.views.basemanagement;
using com.elroria.actionRTS.contexts.common.config;
using com.elroria.actionRTS.contexts.main.controller.commands;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.services.impl;
using com.elroria.actionRTS.contexts.main.view.signals;
using com.elroria.actionRTS.navigation.view.mediators;
using com.elroria.actionRTS.navigation.view.views;
using com.elroria.network;
using com.elroria.network.signals;
using strange.extensions.command.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace com.elroria.actionRTS.contexts.basemanagement.config {
	public class BaseManagementCoreConfig : CommonCoreConfig {
		protected override void SetupBindings(IInjectionBinder injectionBinder) {
			base.SetupBindings(injectionBinder);
			// As a singleton, every injection of IResourcesService receives the same
			// ResourcesService instance.
			injectionBinder.Bind<IResourcesService>().To<ResourcesService>().ToSingleton();
			// Singleton signals mean the dispatching code and any listeners share one instance.
			injectionBinder.Bind<CheckResourceSignal>().ToSingleton();
			injectionBinder.Bind<CheckResourceConfirmSignal>().ToSingleton();
			injectionBinder.Bind<OpenContextMenuNavigationEventSignal>().ToSingleton();
			injectionBinder.Bind<SetSlotForHighlighNavigationEventSignal>().ToSingleton();
			// This cheat signal is bound here as a singleton and below to a command, so
			// dispatching it runs that command.
			injectionBinder.Bind<SetBaseBuildingConstructionTimeCheatSignal>().ToSingleton();
		}

		protected override void SetupCommandBindings(ICommandBinder commandBinder) {
			base.SetupCommandBindings(commandBinder);
			commandBinder.Bind<CheckResourceSignal>().To<CheckResourceCommand>();
			commandBinder.Bind<ResourcesChangedProxySignal>().To<ResourcesChangedProxyCommand>();

			// A failed client reconnection shows a disconnection dialog.
			commandBinder.Bind<ClientReconnectionFailedSignal>().To<ShowDisconnectionDialogCommand>();

			commandBinder.Bind<CheckUnitXpItemAvailableSignal>().To<CheckUnitXpItemAvailableCommand>();
			
			commandBinder.Bind<SetBaseBuildingConstructionTimeCheatSignal>().To<controller.commands.network.SetBaseBuildingConstructionTimeCheatCommand>();
		}

		protected override void SetupMediatorBindings(IMediationBinder mediationBinder) {
			base.SetupMediatorBindings(mediationBinder);
			mediationBinder.Bind<BaseManagementView>().To<BaseManagementMediator>();
			// NavigationHandlerView receives the base-management-specific mediator in this
			// context.
			mediationBinder.Bind<NavigationHandlerView>().To<BaseManagementNavigationHandlerMediator>();
		}
	}
}
