/*
 * Wires the defense context into the StrangeIoC container on top of the common core configuration.
 * It registers the resources service and the defense request and confirmation signals as shared
 * instances, maps request signals to the commands that handle them, and attaches mediators to the
 * defense views. A typical round trip: a mediator dispatches a request signal, the bound command
 * runs and answers on the matching confirm signal, and listening mediators update the view.
 */
using com.elroria.actionRTS.contexts.common.config;
using com.elroria.actionRTS.contexts.defense.commands.logic;
using com.elroria.actionRTS.contexts.defense.controller.commands.logging;
using com.elroria.actionRTS.contexts.defense.controller.commands.logic;
using com.elroria.actionRTS.contexts.defense.controller.commands.network;
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.view.mediators;
using com.elroria.actionRTS.contexts.defense.view.mediators.map;
using com.elroria.actionRTS.contexts.defense.view.mediators.navigation;
using com.elroria.actionRTS.contexts.defense.view.signals.logic;
using com.elroria.actionRTS.contexts.defense.view.signals.network;
using com.elroria.actionRTS.contexts.defense.view.views;
using com.elroria.actionRTS.contexts.defense.view.views.map;
using com.elroria.actionRTS.contexts.main.controller.commands;
using com.elroria.actionRTS.contexts.main.controller.commands.network;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.services.impl;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.healthbars.view.mediators;
using com.elroria.actionRTS.contexts.main.healthbars.view.views;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.view.views;
using com.elroria.actionRTS.navigation.view.views;
using com.elroria.network.signals;
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using com.elroria.actionRTS.contexts.main.view.signals;
using com.elroria.actionRTS.contexts.defense.view.signals.ui;
using com.elroria.actionRTS.contexts.defense.controller.commands.ui;
using com.elroria.actionRTS.commons.ui.config;
using com.elroria.actionRTS.contexts.basemanagement.view.signals.ui;
using com.elroria.actionRTS.contexts.basemanagement.controller.commands.ui;
using com.elroria.actionRTS.contexts.defense.view.mediators.ui;
using com.elroria.actionRTS.contexts.basemanagement.view.views.ui;
using com.elroria.actionRTS.contexts.defense.view.views.ui;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui;
using com.elroria.actionRTS.commons.ui.view.views;

namespace com.elroria.actionRTS.contexts.defense.config
{
	public class DefenseCoreConfig : CommonCoreConfig
	{
		public DefenseCoreConfig()
		{ }

		protected override void SetupBindings(IInjectionBinder injectionBinder)
		{
			// The base bindings are set up first, and the defense-specific bindings are then added
			// on top of them.
			base.SetupBindings(injectionBinder);

			// Every injection of IResourcesService in this context gets the same ResourcesService
			// instance.
			injectionBinder.Bind<IResourcesService>().To<ResourcesService>().ToSingleton();
			// Each signal is bound to itself as a singleton. The mediator that dispatches a
			// request, the command that answers it and the mediator waiting for the confirmation
			// therefore all hold the same object. If the instances differed, listeners would
			// attach to an object nobody dispatches.
			injectionBinder.Bind<GetCurrentDefenseLayoutSignal>().ToSingleton();
			injectionBinder.Bind<GetCurrentDefenseLayoutConfirmSignal>().ToSingleton();
			injectionBinder.Bind<GetItemFromLayoutSignal>().ToSingleton();
			injectionBinder.Bind<GetItemFromLayoutConfirmSignal>().ToSingleton();
			injectionBinder.Bind<GetAvailableSlotsForStorageSignal>().ToSingleton();
			injectionBinder.Bind<GetAvailableSlotsForStorageConfirmSignal>().ToSingleton();
			injectionBinder.Bind<GetAvailableSlotsForMoveItemSignal>().ToSingleton();
			injectionBinder.Bind<GetAvailableSlotsForMoveItemConfirmSignal>().ToSingleton();
			injectionBinder.Bind<RemoveItemSignal>().ToSingleton();
			injectionBinder.Bind<RemoveItemConfirmSignal>().ToSingleton();
			injectionBinder.Bind<RemoveAllItemsSignal>().ToSingleton();
			injectionBinder.Bind<RemoveAllItemsConfirmSignal>().ToSingleton();
			injectionBinder.Bind<PlaceItemSignal>().ToSingleton();
			injectionBinder.Bind<PlaceItemConfirmSignal>().ToSingleton();
			injectionBinder.Bind<RotateItemSignal>().ToSingleton();
			injectionBinder.Bind<RotateItemConfirmSignal>().ToSingleton();
			injectionBinder.Bind<MoveItemSignal>().ToSingleton();
			injectionBinder.Bind<MoveItemConfirmSignal>().ToSingleton();
			injectionBinder.Bind<RestoreSavedLayoutSignal>().ToSingleton();
			injectionBinder.Bind<RestoreSavedLayoutConfirmSignal>().ToSingleton();
			injectionBinder.Bind<PerformAutoLayoutSignal>().ToSingleton();
			injectionBinder.Bind<PerformAutoLayoutConfirmSignal>().ToSingleton();
			injectionBinder.Bind<SaveCurrentLayoutSignal>().ToSingleton();
			injectionBinder.Bind<SaveCurrentLayoutConfirmSignal>().ToSingleton();
			injectionBinder.Bind<StartUpgradeItemSignal>().ToSingleton();
			injectionBinder.Bind<StartUpgradeItemConfirmSignal>().ToSingleton();
			// These last two signals have no confirm counterpart bound here, so their commands act
			// without a reply signal.
			injectionBinder.Bind<LogAutoLayoutErrorSignal>().ToSingleton();
			injectionBinder.Bind<SetDefenseBuildingConstructionTimeCheatSignal>().ToSingleton();
		}

		/// <summary>
		/// When a bound signal is dispatched, a fresh instance of the mapped command is created.
		/// The signal's arguments are injected into its properties by type, which is how, for
		/// example, an int balancing id or a ServerEntityKey reaches the logic commands, and then
		/// Execute runs.
		/// </summary>
		protected override void SetupCommandBindings(ICommandBinder commandBinder)
		{
			// The common command mappings stay in place and the defense ones are added after them.
			base.SetupCommandBindings(commandBinder);

			// A failed client reconnection opens the disconnection dialog while this context is
			// active.
			commandBinder.Bind<ClientReconnectionFailedSignal>().To<ShowDisconnectionDialogCommand>();

			commandBinder.Bind<GetCurrentDefenseLayoutSignal>().To<GetCurrentDefenseLayoutCommand>();
			commandBinder.Bind<GetItemFromLayoutSignal>().To<GetItemFromLayoutCommand>();
			commandBinder.Bind<GetAvailableSlotsForStorageSignal>().To<GetAvailableSlotsForStorageCommand>();
			commandBinder.Bind<GetAvailableSlotsForMoveItemSignal>().To<GetAvailableSlotsForMoveItemCommand>();
			commandBinder.Bind<PlaceItemSignal>().To<PlaceItemCommand>();
			commandBinder.Bind<RemoveItemSignal>().To<RemoveItemCommand>();
			commandBinder.Bind<RemoveAllItemsSignal>().To<RemoveAllItemsCommand>();
			commandBinder.Bind<RotateItemSignal>().To<RotateItemCommand>();
			commandBinder.Bind<MoveItemSignal>().To<MoveItemCommand>();
			commandBinder.Bind<RestoreSavedLayoutSignal>().To<RestoreSavedLayoutCommand>();
			commandBinder.Bind<PerformAutoLayoutSignal>().To<PerformAutoLayoutCommand>();
			commandBinder.Bind<SaveCurrentLayoutSignal>().To<SaveCurrentLayoutServerCommand>();
			commandBinder.Bind<StartUpgradeItemSignal>().To<StartUpgradeItemServerCommand>();
			// A confirm signal can also drive a command. When an upgrade start is confirmed,
			// CheckChangedProcessesCommand runs in addition to any mediators listening to that
			// signal.
			commandBinder.Bind<StartUpgradeItemConfirmSignal>().To<CheckChangedProcessesCommand>();
			commandBinder.Bind<LogAutoLayoutErrorSignal>().To<LogAutoLayoutErrorCommand>();
			commandBinder.Bind<ResourcesChangedProxySignal>().To<ResourcesChangedProxyCommand>();
			commandBinder.Bind<SetDefenseBuildingConstructionTimeCheatSignal>().To<SetDefenseBuildingConstructionTimeCheatCommand>();
		}

		/// <summary>
		/// Whenever a view of a bound type registers with the context, a new instance of the mapped
		/// mediator is created, injected and attached to that view.
		/// </summary>
		protected override void SetupMediatorBindings(IMediationBinder mediationBinder)
		{
			base.SetupMediatorBindings(mediationBinder);

			mediationBinder.Bind<DefenseView>().To<DefenseMediator>();
			mediationBinder.Bind<ShootingRangesView>().To<ShootingRangesMediator>();
			// The shared NavigationHandlerView is paired with the defense-specific navigation
			// mediator in this context.
			mediationBinder.Bind<NavigationHandlerView>().To<DefenseNavigationHandlerMediator>();
		}
	}
}
