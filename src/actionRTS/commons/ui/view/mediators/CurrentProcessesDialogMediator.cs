/*
 * Mediates the current processes dialog. When the view raises InstantFinish for one process row,
 * the mediator sends the matching instant finish request, and the three confirm signals all funnel
 * into ProcessConfirmSignal, which offers the missing hard currency dialog when a confirm reports
 * NotEnoughHardCurrency. It also computes a row's instant finish cost on request from that row's
 * remaining time and gives the row the player's current hard currency amount. Listeners and the
 * InstantFinish event are attached in OnDialogRegister and detached in OnDialogRemove, and the
 * dialog does not close itself after a confirm.
 */
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.view.signals.network;
using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.utils.tracking.constants;
using com.elroria.actionRTS.contexts.main.view.signals.server;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.network.enums;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class CurrentProcessesDialogMediator:DialogMediator<CurrentProcessesDialogView, CurrentProcessesDialogPropertiesVO>
    {
        [Inject]
        public IFormulaService FormulaService { get; set; }

        [Inject]
        public FinishBuildingConstructionSignal FinishBuildingConstructionSignal { get; set; }

        [Inject]
        public FinishBuildingConstructionConfirmSignal FinishBuildingConstructionConfirmSignal { get; set; }

        [Inject]
        public FinishRepairUnitSignal FinishRepairUnitSignal { get; set; }

        [Inject]
        public FinishRepairUnitConfirmSignal FinishRepairUnitConfirmSignal { get; set; }

        [Inject]
        public FinishItemUpgradeSignal FinishItemUpgradeSignal { get; set; }

        [Inject]
        public FinishItemUpgradeConfirmSignal FinishItemUpgradeConfirmSignal { get; set; }


        [Inject]
        public OpenShopDialogSignal OpenShopDialogSignal { get; set; }

        [Inject] public IResourcesService ResourcesService { get; set; }


        protected override void OnDialogRegister()
        {
            FinishRepairUnitConfirmSignal.AddListener(OnFinishRepairUnitConfirm);
            FinishBuildingConstructionConfirmSignal.AddListener(OnFinishBuildingConstructionConfirm);
            FinishItemUpgradeConfirmSignal.AddListener(OnFinishItemUpgradeConfirm);
            
            View.SetCallbacks(OnBack,OnUpdateInstantFinishCost);
            View.InstantFinish += OnInstantFinish;
        }

        protected override void OnDialogRemove()
        {
            View.InstantFinish -= OnInstantFinish;
            FinishRepairUnitConfirmSignal.RemoveListener(OnFinishRepairUnitConfirm);
            FinishBuildingConstructionConfirmSignal.RemoveListener(OnFinishBuildingConstructionConfirm);
            FinishItemUpgradeConfirmSignal.RemoveListener(OnFinishItemUpgradeConfirm);
        }

        protected override void OnPropertiesUpdate(CurrentProcessesDialogPropertiesVO newScreenProperties)
        {
            View.SetProperties(newScreenProperties);
        }

        private void OnBack()
        {
            Close();
        }

        private void OnInstantFinish(ProcessInfoView processInfoView)
        {

            // Building construction and building upgrade share one finish request.
            // BuildingDeconstruction, Research and SupportToolUpgrade send no request, and any
            // unlisted type passes through the switch the same way. Every request sent is marked
            // instant and targets the row's UnitEntityKey.
            switch (processInfoView.ProcessType)
            {
                case ProcessType.BuildingConstruction:
                case ProcessType.BuildingUpgrade:
                    FinishBuildingConstructionSignal.Dispatch(new FinishBuildingConstructionVO()
                    {
                        ItemId = processInfoView.UnitEntityKey,
                        IsInstant = true
                    });
                    break;
                case ProcessType.BuildingDeconstruction:
                    break;
                case ProcessType.Research:
                    break;
                case ProcessType.SupportToolUpgrade:
                    break;
                case ProcessType.UnitRepair:
                    FinishRepairUnitSignal.Dispatch(new FinishRepairUnitVO()
                    {
                        UnitEntityKey = processInfoView.UnitEntityKey,
                        IsInstant = true
                    });
                    break;
                case ProcessType.ItemUpgrade:
                    FinishItemUpgradeSignal.Dispatch(processInfoView.UnitEntityKey, true);
                    break;
            }
        }

        private void OnUpdateInstantFinishCost(ProcessInfoView processInfoView)
        {
            // The skip cost comes from FormulaService for the row's RemainingTime, and the
            // player's current hard currency amount is passed with it, so the row receives both
            // numbers each time the view asks.
            processInfoView.UpdateInstantFinishCost(FormulaService.CalculateSkipWaitingTimeCost(processInfoView.RemainingTime), ResourcesService.GetPlayerHardCurrencyAmount());
        }

        private void OnFinishRepairUnitConfirm(ServerCommandStatus status, FinishRepairUnitConfirmVO confirmVo)
        {
            // The status forwarded is confirmVo.Status, not the signal's first argument. The
            // building confirm below does the same, while the item upgrade confirm forwards the
            // signal's own requestStatus.
            ProcessConfirmSignal(confirmVo.Status, confirmVo.Costs, ClickSourceIdConstants.RepairSingleUnit);
        }

        private void OnFinishBuildingConstructionConfirm(ServerCommandStatus status, FinishBuildingConstructionConfirmVO confirmVo)
        {
            ProcessConfirmSignal(confirmVo.Status, confirmVo.Cost, ClickSourceIdConstants.FinishBuilding);
        }

        private void OnFinishItemUpgradeConfirm(FinishItemUpgradeConfirmVO confirmVo, CommandStatusEnum requestStatus)
        {
            ProcessConfirmSignal(requestStatus, confirmVo.Costs, ClickSourceIdConstants.FinishBuilding);
        }

        /// <summary>
        /// Only NotEnoughHardCurrency triggers any action; Success and every other status are
        /// ignored. In that case costs must be non-null, because Find is called on it directly.
        /// </summary>
        private void ProcessConfirmSignal(CommandStatusEnum responseStatus, System.Collections.Generic.List<CostInfoPropertiesVO> costs, int clickSourceId)
        {
            switch (responseStatus)
            {
                case CommandStatusEnum.Success:
                    break;
                case CommandStatusEnum.NotEnoughHardCurrency:
                    // Find returns the first cost that is not sufficient and whose ResourceId
                    // equals 101000001, or null if none matches, in which case no dialog opens.
                    // The matched cost's MissingAmount becomes MissingHardCurrency.
                    var hardCurrencyCost = costs.Find(cost => !cost.IsSufficient && cost.ResourceId == 101000001);
                    if (hardCurrencyCost != null)
                    {
                        OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("MissingHCDialog", "Default"), new MissingHCDialogPropertiesVO
                        {
                            MissingHardCurrency = hardCurrencyCost.MissingAmount,
                            OnBuyHardCurrency = () =>
                            {
                                // The lambda captures clickSourceId, so the shop opens with the
                                // source of the confirm that raised this dialog, even if the
                                // button is pressed later.
                                OpenShopDialogSignal.Dispatch(clickSourceId, ShopTypeEnum.HardCurrencyShop);
                            }
                        }), DialogPriority.ForceForeground);
                    }
                    break;
            }
        }
    }
}
