/*
 * Extends the common UI config for base management. Each dialog or context menu signal is bound to
 * its command, and each panel or dialog view to its mediator. The base bindings are set up first
 * in both overrides.
 */
using com.elroria.actionRTS.commons.ui.config;
using com.elroria.actionRTS.contexts.basemanagement.controller.commands.ui;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui;
using com.elroria.actionRTS.contexts.basemanagement.view.signals.ui;
using com.elroria.actionRTS.contexts.basemanagement.view.views.ui;
using strange.extensions.command.api;
using strange.extensions.mediation.api;

namespace com.elroria.actionRTS.contexts.basemanagement.config {
	public class UIBaseManagementConfig : UICommonConfig {
		protected override void SetupCommandBindings(ICommandBinder commandBinder) {
			base.SetupCommandBindings(commandBinder);

			// Each Open...DialogSignal is paired with the command of the same name stem.
			commandBinder.Bind<OpenUnlockSlotDialogSignal>().To<OpenUnlockSlotDialogCommand>();
			commandBinder.Bind<OpenBuildingSelectionDialogSignal>().To<OpenBuildingSelectionDialogCommand>();
			commandBinder.Bind<OpenConstructionConfirmationDialogSignal>().To<OpenConstructionConfirmationDialogCommand>();
			commandBinder.Bind<OpenBuildingInfoDialogSignal>().To<OpenBuildingInfoDialogCommand>();
			commandBinder.Bind<OpenConstructionBusyDialogSignal>().To<OpenConstructionBusyDialogCommand>();
			commandBinder.Bind<OpenDemolishConfirmationDialogSignal>().To<OpenDemolishConfirmationDialogCommand>();

			// Opening and updating the building context menu are separate signal and command
			// pairs.
			commandBinder.Bind<OpenBaseBuildingContextMenuSignal>().To<OpenBaseBuildingContextMenuCommand>();
			commandBinder.Bind<UpdateBaseBuildingContextMenuSignal>().To<UpdateBaseBuildingContextMenuCommand>();
		}

		protected override void SetupMediatorBindings(IMediationBinder mediationBinder) {
			base.SetupMediatorBindings(mediationBinder);

			// HUD and progress panels are mediated whenever such a view appears in this context.
			mediationBinder.Bind<BaseManagementHudPanelView>().To<BaseManagementHudPanelMediator>();
			mediationBinder.Bind<ConstructionProgressPanelView>().To<ConstructionProgressPanelMediator>();
			// The shared BuildingMarkerPanelView from commons.ui is given a base-specific mediator
			// here.
			mediationBinder.Bind<commons.ui.view.views.BuildingMarkerPanelView>().To<BaseBuildingMarkerPanelMediator>();

			// Dialog views get their own mediators, separate from the commands that open them.
			mediationBinder.Bind<UnlockSlotDialogView>().To<UnlockSlotDialogMediator>();
			mediationBinder.Bind<BuildingSelectionDialogView>().To<BuildingSelectionDialogMediator>();
			mediationBinder.Bind<ConstructionConfirmationDialogView>().To<ConstructionConfirmationDialogMediator>();
			mediationBinder.Bind<BuildingInfoDialogView>().To<BuildingInfoDialogMediator>();
			mediationBinder.Bind<ConstructionBusyDialogView>().To<ConstructionBusyDialogMediator>();
			mediationBinder.Bind<CollectResourcePanelView>().To<CollectResourcePanelMediator>();
			mediationBinder.Bind<DemolishConfirmationDialogView>().To<DemolishConfirmationDialogMediator>();
		}
	}
}
