/*
 * Shows the dialog for the defense upgrade that is running. The upgrading item comes from the
 * defense service and must be a context menu item model, or the command ends with nothing shown.
 * The dialog's properties are built from that item, and the price to finish now is taken from the
 * formula service using the remaining seconds. The dialog request is then sent with forced
 * foreground priority.
 */
using com.elroria.actionRTS.commons.model;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model.defense.impl;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.defense.controller.commands.ui
{
    /// <summary>
    /// Only one defense item can be upgraded at a time; this shows the running upgrade with its
    /// remaining time and the price to finish it now. Nothing opens when no upgrade runs.
    /// </summary>
    public class OpenUpgradingInProgressDialogCommand : Command
    {
        [Inject]
        public IDefenseService DefenseService { get; set; }

        [Inject]
        public IFormulaService FormulaService { get; set; }

        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        public override void Execute()
        {
            IVisualComponent upgrading = DefenseService.GetUpgradingItem();
            IContextMenuItemModel item = upgrading as IContextMenuItemModel;
            if (item == null)
            {
                return;
            }

            // The gate and other non-tower items are not a DefenseTowerModel, so for them the name
            // below stays an empty string.
            DefenseTowerModel tower = upgrading as DefenseTowerModel;
            // The subtraction reads the finishing time as a point on the realtimeSinceStartup
            // clock. For example, a finish at 130 with the clock at 100 gives 30 seconds. An
            // upgrade already past its finish is clamped to 0, so the skip cost is never asked for
            // a negative time.
            float remaining = Mathf.Max(0f, item.ConstructionFinishingTimeInFuture - Time.realtimeSinceStartup);

            ConstructionBusyDialogPropertiesVO properties = new ConstructionBusyDialogPropertiesVO
            {
                SlotId = item.SlotId,
                ItemId = item.ModelUniqueId,
                BuildingLevelId = item.BalancingId,
                BuildingName = tower != null ? tower.Name : string.Empty,
                BuildingAssetName = upgrading.PrefabName,
                InstantFinishCost = FormulaService.CalculateSkipWaitingTimeCost(remaining),
                FinishingTimeInFuture = item.ConstructionFinishingTimeInFuture
            };

            OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("ConstructionBusyDialog"), properties), DialogPriority.ForceForeground);
        }
    }
}
