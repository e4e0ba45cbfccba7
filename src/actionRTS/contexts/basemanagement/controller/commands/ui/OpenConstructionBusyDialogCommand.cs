/*
 * Opens the dialog shown while the base already has a construction running, offering to finish it
 * instantly. The slot under construction supplies the building's ids, name, prefab and finishing
 * time. The formula service prices the instant finish from the building's balancing id.
 */
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.controller.commands.ui
{
    /// <summary>
    /// Opens the dialog indicating the player that the base is busy building or upgrading a building
    /// and gives him the option to instant finish.
    /// </summary>
    public class OpenConstructionBusyDialogCommand : Command
    {
        #region Injects

        [Inject] public IFormulaService FormulaService { get; set; }
        [Inject] public IPlayerBaseService PlayerBaseService { get; set; }
        [Inject] public OpenDialogSignal OpenDialogSignal { get; set; }

        #endregion

        #region Execute

        public override void Execute()
        {
            IPlayerBaseSlotModel slot = PlayerBaseService.GetSlotUnderConstruction();
            // No slot under construction means there is nothing to report, so no dialog opens.
            if (slot == null)
                return;

            // The returned slot is taken to hold a building with an active construction; Building
            // and Construction are read without further checks.
            ConstructionBusyDialogPropertiesVO dialogData = new ConstructionBusyDialogPropertiesVO
            {
                SlotId = slot.SlotID,
                ItemId = slot.Building.ModelUniqueId,
                BuildingLevelId = slot.Building.BalancingId,
                BuildingName = slot.Building.Name,
                BuildingAssetName = slot.Building.PrefabName,
                InstantFinishCost = FormulaService.CalculateInstantBuildCost(slot.Building.BalancingId),
                FinishingTimeInFuture = slot.Building.Construction.FinishingTimeInFuture,
            };

            OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("ConstructionBusyDialog"), dialogData), DialogPriority.ForceForeground);
        }

        #endregion
    }
}
