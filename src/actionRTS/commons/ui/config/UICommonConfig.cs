/*
 * Registers the shared UI wiring for a StrangeIoC context in three steps: signals that must exist
 * as one shared instance, signal-to-command mappings, and view-to-mediator pairs. Each override
 * runs the base version first and then adds its own bindings. Commands wired here build value
 * objects from a signal's payload and pass them on through generic panel signals. Views listed in
 * the mediation step receive a mediator when they register with the context. Several signals come
 * from the sagamap and matchmaking namespaces and are wired alongside the common ones.
 */
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.view.signals;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.view.mediators;
using com.elroria.actionRTS.commons.ui.controller.commands;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.ui;
using com.elroria.actionRTS.localization.view.mediators;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.config;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using com.elroria.actionRTS.contexts.sagamap.controller.commands;
using com.elroria.actionRTS.contexts.sagamap.view.signals;

namespace com.elroria.actionRTS.commons.ui.config
{
	/// <summary>
	/// Extends UIBasicConfig by overriding its three setup hooks, so the context sees the union of
	/// both classes' bindings.
	/// </summary>
	public class UICommonConfig : UIBasicConfig
	{
		public UICommonConfig() //Constructor
		{
		}

		/// <summary>
		/// ToSingleton makes every injection of the signal resolve to one object, so the code that
		/// dispatches and the code that listens share it; a plain Bind would hand each injection
		/// its own instance, and dispatches would reach nobody.
		/// </summary>
		protected override void SetupBindings (IInjectionBinder injectionBinder) 
		{
			// Runs the inherited bindings first so this override only adds to them.
			base.SetupBindings (injectionBinder);

			// The open and update signals also get commands below, but
			// ContextMenuButtonPressedSignal has no command in this class, so only code that
			// injects it and adds a listener reacts to it.
			injectionBinder.Bind<ContextMenuOpenSignal>().ToSingleton();
			injectionBinder.Bind<ContextMenuUpdateSignal>().ToSingleton();
			injectionBinder.Bind<ContextMenuButtonPressedSignal>().ToSingleton();

			injectionBinder.Bind<OpenShopDialogSignal>().ToSingleton();
			injectionBinder.Bind<OpenInventoryDialogSignal>().ToSingleton();
			injectionBinder.Bind<OpenArmyManagementDialogSignal>().ToSingleton();
			injectionBinder.Bind<OpenFeedbackDialogSignal>().ToSingleton();
			injectionBinder.Bind<OpenPrimeTimeDialogSignal>().ToSingleton();
			injectionBinder.Bind<OpenPrimeDaysDialogSignal>().ToSingleton();
			// OpenMatchmakingDialogSignal is bound as a singleton only; SetupCommandBindings maps
			// no command to it.
			injectionBinder.Bind<OpenMatchmakingDialogSignal>().ToSingleton();
			injectionBinder.Bind<OpenUnitXPRewardDialogSignal>().ToSingleton();
			injectionBinder.Bind<OpenUnitManagementDialogSignal>().ToSingleton();
			// Paired with UpdateUnitInfoForDialogCommand at the end of SetupCommandBindings.
			injectionBinder.Bind<UpdateUnitInfoForDialogSignal>().ToSingleton();

			// Like the button-pressed signal above, this one gets no command here and is handled
			// by whoever injects it.
			injectionBinder.Bind<MainMenuButtonPressedSignal>().ToSingleton();
			// Floating numbers ask the resources panel to animate; both views live in the scene.
			injectionBinder.Bind<com.elroria.actionRTS.contexts.main.controller.signals.AnimateResourceDisplaySignal>().ToSingleton();
		}

		/// <summary>
		/// In Strange, each dispatch of a bound signal creates a new command instance, injects the
		/// dispatch arguments by type and calls Execute. For example, the payload of
		/// ContextMenuOpenSignal arrives in ContextMenuOpenCommand as its injected
		/// ContextMenuOpenUpdateVO.
		/// </summary>
		protected override void SetupCommandBindings (ICommandBinder commandBinder) 
		{
			base.SetupCommandBindings (commandBinder);

			// Both commands take the same payload type and build the same button list. The only
			// difference is that one dispatches OpenPanelSignal and the other
			// UpdatePanelContentSignal.
			commandBinder.Bind<ContextMenuOpenSignal>().To<ContextMenuOpenCommand>();
			commandBinder.Bind<ContextMenuUpdateSignal>().To<ContextMenuUpdateCommand>();

			//shop_menu
			commandBinder.Bind<OpenShopDialogSignal>().To<OpenShopDialogCommand>();

			//inventory
			commandBinder.Bind<OpenInventoryDialogSignal>().To<OpenInventoryDialogCommand>();

			//army management
			commandBinder.Bind<OpenArmyManagementDialogSignal>().To<OpenArmyManagementDialogCommand>();
			//command binding for quest dialog
			commandBinder.Bind<OpenQuestDialogSignal>().To<OpenQuestDialogCommand>();
			// Quest, resources, current-process and main-menu screens each pair an Open signal
			// with an Update signal, each with its own command.
			commandBinder.Bind<UpdateQuestDialogSignal>().To<UpdateQuestDialogCommand>();

			//resources
			commandBinder.Bind<OpenResourcesPanelSignal>().To<OpenResourcesPanelCommand>();
			commandBinder.Bind<UpdateResourcesPanelSignal>().To<UpdateResourcesPanelCommand>();

			//commandBinder for the current processes
			commandBinder.Bind<OpenCurrentProcessesPanelSignal>().To<OpenCurrentProcessesPanelCommand>();
			commandBinder.Bind<UpdateCurrentProcessesPanelSignal>().To<UpdateCurrentProcessesPanelCommand>();

			commandBinder.Bind<OpenCurrentProcessesDialogSignal>().To<OpenCurrentProcessesDialogCommand>();
			commandBinder.Bind<UpdateCurrentProcessesDialogSignal>().To<UpdateCurrentProcessesDialogCommand>();

			//commandBinder for the MainMenuPanel
			commandBinder.Bind<OpenMainMenuPanelSignal>().To<OpenMainMenuPanelCommand>();
			commandBinder.Bind<UpdateMainMenuPanelSignal>().To<UpdateMainMenuPanelCommand>();

			//text alert
			commandBinder.Bind<ShowTextAlertSignal>().To<ShowTextAlertCommand>();

			//floating numbers panel
			commandBinder.Bind<ShowFloatingNumberSignal>().To<ShowFloatingNumberCommand>();

			//loading circle panel
			commandBinder.Bind<ShowLoadingCircleSignal>().To<ShowLoadingCircleCommand>();

			//InboxDialog, InboxMessageDialog
			commandBinder.Bind<OpenInboxDialogSignal>().To<OpenInboxDialogCommand>();
			commandBinder.Bind<OpenInboxMessageDialogSignal>().To<OpenInboxMessageDialogCommand>();

			// FeedbackDialog
			commandBinder.Bind<OpenFeedbackDialogSignal>().To<OpenFeedbackDialogCommand>();
			
			// Primetime Dialog
			commandBinder.Bind<OpenPrimeTimeDialogSignal>().To<OpenPrimeTimeDialogCommand>();
			
			// Prime Days Dialog
			commandBinder.Bind<OpenPrimeDaysDialogSignal>().To<OpenPrimeDaysDialogCommand>();
			
			// Prime Day reward Dialog
			commandBinder.Bind<GivePrimeDayRewardSignal>().To<GivePrimeDayRewardCommand>();

			// Confirmation Dialog
			commandBinder.Bind<OpenConfirmationDialogSignal>().To<OpenConfirmationDialogCommand>();
			

			//level ups
			commandBinder.Bind<OpenUnitXPRewardDialogSignal>().To<OpenUnitXPRewardDialogCommand>();
			
			//event panel
			commandBinder.Bind<OpenEventIconPanelSignal>().To<OpenEventIconPanelCommand>();
			// Closing has its own command, which dispatches ClosePanelSignal for EventIconPanel
			// with the "Default" variant.
			commandBinder.Bind<CloseEventIconPanelSignal>().To<CloseEventIconPanelCommand>();

			//commandbinder for the unit management
			commandBinder.Bind<OpenUnitManagementDialogSignal>().To<OpenUnitManagementDialogCommand>();
			commandBinder.Bind<UpdateUnitInfoForDialogSignal>().To<UpdateUnitInfoForDialogCommand>();
		}
		
		/// <summary>
		/// Mediators, associated to views
		/// </summary>
		/// <param name="mediationBinder">Mediation binder.</param>
		protected override void SetupMediatorBindings( IMediationBinder mediationBinder ) 
		{
			// For each pair, a view of the key type that registers with the context gets a new
			// mediator of the paired type attached to it.
			base.SetupMediatorBindings(mediationBinder);
			mediationBinder.Bind<CanvasView>().To<CanvasMediator>();
			mediationBinder.Bind<ConfirmationDialogView>().To<ConfirmationDialogMediator>();
			mediationBinder.Bind<MainMenuPanelView>().To<MainMenuPanelMediator>();
			mediationBinder.Bind<WaitingPanelView>().To<WaitingPanelMediator>();
			mediationBinder.Bind<ContextMenuPanelView>().To<ContextMenuPanelMediator>();
			mediationBinder.Bind<ResourcesPanelView>().To<ResourcesPanelMediator>();
			mediationBinder.Bind<ArmyManagementDialogView>().To<ArmyManagementDialogMediator>();
			mediationBinder.Bind<PlayerLevelUpDialogView>().To<PlayerLevelUpDialogMediator>();
			mediationBinder.Bind<UnitLevelUpDialogView>().To<UnitLevelUpDialogMediator>();
			mediationBinder.Bind<TutorialPanelView>().To<TutorialPanelMediator>();
			mediationBinder.Bind<QuestDialogView>().To<QuestDialogMediator>();
			mediationBinder.Bind<QuestCompletedDialogView>().To<QuestCompletedDialogMediator>();
			mediationBinder.Bind<CurrentProcessesPanelView>().To<CurrentProcessesPanelMediator>();
			mediationBinder.Bind<CurrentProcessesDialogView>().To<CurrentProcessesDialogMediator>();
			mediationBinder.Bind<TextAlertPanelView>().To<TextAlertPanelMediator>();
			mediationBinder.Bind<LoadingCirclePanelView>().To<LoadingCirclePanelMediator>();
			mediationBinder.Bind<MissingHCDialogView>().To<MissingHCDialogMediator>();
			mediationBinder.Bind<MissingResourcesDialogView>().To<MissingResourcesDialogMediator>();
			mediationBinder.Bind<HelpDialogView>().To<HelpDialogMediator>();
			mediationBinder.Bind<LanguageDialogView>().To<LanguageDialogMediator>();
			mediationBinder.Bind<LanguageConfirmationDialogView>().To<LanguageConfirmationDialogMediator>();
			// The key here is the interface ILocalizer rather than a concrete view class like
			// every other entry.
			mediationBinder.Bind<ILocalizer>().To<LocalizerMediator>();
			mediationBinder.Bind<InboxDialogView>().To<InboxDialogMediator>();
			mediationBinder.Bind<InboxMessageDialogView>().To<InboxMessageDialogMediator>();
			mediationBinder.Bind<MoreMenuPanelView>().To<MoreMenuPanelMediator>();
			mediationBinder.Bind<FeedbackDialogView>().To<FeedbackDialogMediator>();
			mediationBinder.Bind<PrimeTimeDialogView>().To<PrimeTimeDialogMediator>();
			mediationBinder.Bind<PrimeDaysDialogView>().To<PrimeDaysDialogMediator>();
			mediationBinder.Bind<PrimeDayRewardDialogView>().To<PrimeDayRewardDialogMediator>();
			mediationBinder.Bind<UnitXPRewardDialogView>().To<UnitXPRewardDialogMediator>();
			mediationBinder.Bind<FloatingNumbersPanelView>().To<FloatingNumbersPanelMediator>();
			mediationBinder.Bind<EventIconPanelView>().To<EventIconPanelMediator>();
			mediationBinder.Bind<ShopDialogView>().To<ShopDialogMediator>();
			mediationBinder.Bind<ConsumableInfoDialogView>().To<ConsumableInfoDialogMediator>();
			mediationBinder.Bind<ConsumableDeleteDialogView>().To<ConsumableDeleteDialogMediator>();
			mediationBinder.Bind<UnitManagementDialogView>().To<UnitManagementDialogMediator>();
			mediationBinder.Bind<GoogleGameServicesDialogView>().To<GoogleGameServicesDialogMediator>();
			mediationBinder.Bind<SaveGameRestoredDialogView>().To<SaveGameRestoredDialogMediator>();
			mediationBinder.Bind<InventoryDialogView>().To<InventoryDialogMediator>();
		}
	}
}
