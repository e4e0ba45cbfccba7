/*
 * Adds the defense screen's UI wiring on top of the common UI configuration. Signals that open or
 * refresh panels, context menus and dialogs are mapped to the commands that show them. Defense
 * mediators are attached to the panel and dialog views, including shared marker and health bar
 * panels.
 */
using com.elroria.actionRTS.contexts.basemanagement.controller.commands.ui;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui;
using com.elroria.actionRTS.contexts.basemanagement.view.signals.ui;
using com.elroria.actionRTS.contexts.basemanagement.view.views.ui;
using com.elroria.actionRTS.contexts.defense.controller.commands.ui;
using com.elroria.actionRTS.contexts.defense.view.mediators.map;
using com.elroria.actionRTS.contexts.defense.view.mediators.ui;
using com.elroria.actionRTS.contexts.defense.view.signals.ui;
using com.elroria.actionRTS.contexts.defense.view.views.ui;
using com.elroria.actionRTS.contexts.main.healthbars.view.mediators;
using com.elroria.actionRTS.contexts.main.healthbars.view.views;
using com.elroria.actionRTS.commons.ui.config;
using com.elroria.actionRTS.commons.ui.view.views;
using strange.extensions.command.api;
using strange.extensions.mediation.api;

namespace com.elroria.actionRTS.contexts.defense.config
{
	public class UIDefenseConfig : UICommonConfig
	{
		public UIDefenseConfig() { }

		/// <summary>
		/// As in the core config, each dispatch of one of these signals builds and runs a new
		/// instance of the mapped command.
		/// </summary>
		protected override void SetupCommandBindings(ICommandBinder commandBinder)
		{
			base.SetupCommandBindings(commandBinder);

			commandBinder.Bind<OpenDefenseStoragePanelSignal>().To<OpenDefenseStoragePanelCommand>();
			commandBinder.Bind<OpenMainDefensePanelSignal>().To<OpenMainDefensePanelCommand>();
			commandBinder.Bind<OpenDefenseItemContextMenuSignal>().To<OpenDefenseItemContextMenuCommand>();
			commandBinder.Bind<OpenBuildingInfoDialogSignal>().To<OpenBuildingInfoDialogCommand>();
			commandBinder.Bind<UpdateDefenseItemContextMenuSignal>().To<UpdateDefenseItemContextMenuCommand>();
			commandBinder.Bind<OpenConstructionConfirmationDialogSignal>().To<OpenConstructionConfirmationDialogCommand>();
			// The busy-dialog signal opens the upgrading-in-progress dialog. Its view is driven by
			// UpgradingInProgressDialogMediator further down.
			commandBinder.Bind<OpenConstructionBusyDialogSignal>().To<OpenUpgradingInProgressDialogCommand>();
		}

		protected override void SetupMediatorBindings(IMediationBinder mediationBinder)
		{
			base.SetupMediatorBindings(mediationBinder);

			mediationBinder.Bind<DefenseStoragePanelView>().To<DefenseStoragePanelMediator>();
			mediationBinder.Bind<MainDefensePanelView>().To<MainDefensePanelMediator>();
			// The mediator is written with its full namespace, which pins the binding to the
			// defense version regardless of same-named types in the other imported namespaces.
			mediationBinder.Bind<ConstructionProgressPanelView>().To<com.elroria.actionRTS.contexts.defense.view.mediators.ui.ConstructionProgressPanelMediator>();
			mediationBinder.Bind<ConstructionConfirmationDialogView>().To<StartUpgradeItemDialogMediator>();
			mediationBinder.Bind<ConstructionBusyDialogView>().To<UpgradingInProgressDialogMediator>();
			mediationBinder.Bind<BuildingInfoDialogView>().To<BuildingInfoDialogMediator>();
			mediationBinder.Bind<ShootingRangesSelectionView>().To<ShootingRangesSelectionMediator>();
			// Views that come from shared namespaces get defense-specific mediators here, so they
			// behave differently in this context than elsewhere.
			mediationBinder.Bind<BuildingMarkerPanelView>().To<DefenseBuildingMarkerPanelMediator>();
			mediationBinder.Bind<HealthBarPanelView>().To<DefenseHealthBarPanelMediator>();
		}
	}
}
