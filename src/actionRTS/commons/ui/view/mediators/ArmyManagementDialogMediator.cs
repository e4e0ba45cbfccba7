/*
 * Runs the army management dialog: it keeps a map of unit repair rows, sends start, instant-finish
 * and repair-all requests, and reacts to their server confirmations. Each properties update
 * rebuilds the map and restarts a once-per-second coroutine that recomputes health, instant-finish
 * costs, the repair-all total and the damaged-unit count. Each request opens the waiting panel on
 * the loading layer, and each confirmation handler closes it before acting on the returned status.
 * Successful confirmations patch the matching row and push it to the view, while shortages open
 * the missing-currency or missing-resources dialog in the foreground.
 */
using System.Collections;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.utils.tracking.constants;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.contexts.main.view.signals.server;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.network.enums;
using UnityEngine;
using UnityEngine.Events;
using CommandStatusEnum = com.elroria.actionRTS.contexts.main.controller.utils.CommandStatusEnum;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class ArmyManagementDialogMediator : DialogMediator<ArmyManagementDialogView, ArmyManagementDialogPropertiesVO>
    {
        /// <summary>
        /// Repair rows keyed by UnitId. Requests from the view look rows up here, and confirmations
        /// update only units already present. If the properties repeat a UnitId, the last row wins.
        /// </summary>
        private readonly Dictionary<int, UnitRepairInfoPropertiesVO> units = new Dictionary<int, UnitRepairInfoPropertiesVO>();

        [Inject]
        public IFormulaService FormulaService { get; set; }

        [Inject]
        public IResourcesService ResourcesService { get; set; }

        [Inject]
        public StartRepairUnitSignal StartRepairUnitSignal { get; set; }

        [Inject]
        public StartRepairUnitConfirmSignal StartRepairUnitConfirmSignal { get; set; }

        [Inject]
        public RepairAllUnitsSignal RepairAllUnitsSignal { get; set; }

        [Inject]
        public RepairAllUnitsConfirmSignal RepairAllUnitsConfirmSignal { get; set; }

        [Inject]
        public FinishRepairUnitSignal FinishRepairUnitSignal { get; set; }

        [Inject]
        public FinishRepairUnitConfirmSignal FinishRepairUnitConfirmSignal { get; set; }

        [Inject]
        public ClosePanelSignal ClosePanelSignal { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public OpenShopDialogSignal OpenShopDialogSignal { get; set; }

        /// <summary>
        /// Confirmation listeners are added to the shared signals here and must be removed in
        /// OnDialogRemove, or they would keep firing after the dialog is gone.
        /// </summary>
        protected override void OnDialogRegister()
        {
            StartRepairUnitConfirmSignal.AddListener(OnStartRepairUnitConfirm);
            RepairAllUnitsConfirmSignal.AddListener(OnRepairAllUnitsConfirm);
            FinishRepairUnitConfirmSignal.AddListener(OnFinishRepairUnitConfirm);

            View.SetCallbacks(OnBack, OnCancel);
            View.SetRepairCallbacks(OnStartRepair, OnInstantFinishRepair);
            View.RepairAll += OnRepairAll;
        }

        protected override void OnDialogRemove()
        {
            View.RepairAll -= OnRepairAll;

            StartRepairUnitConfirmSignal.RemoveListener(OnStartRepairUnitConfirm);
            RepairAllUnitsConfirmSignal.RemoveListener(OnRepairAllUnitsConfirm);
            FinishRepairUnitConfirmSignal.RemoveListener(OnFinishRepairUnitConfirm);

            // Ends the refresh loop started in OnPropertiesUpdate, which never stops on its own.
            StopAllCoroutines();
        }

        protected override void OnPropertiesUpdate(ArmyManagementDialogPropertiesVO newScreenProperties)
        {
            View.SetProperties(newScreenProperties);
            // The map is rebuilt from scratch, so units missing from the new properties drop out
            // of the totals.
            units.Clear();
            for (int i = 0; i < newScreenProperties.Units.Count; i++)
            {
                UnitRepairInfoPropertiesVO unitRepairInfo = newScreenProperties.Units[i];
                units[unitRepairInfo.UnitId] = unitRepairInfo;
            }
            // Stopping first keeps only one refresh loop alive; without it, every properties
            // update would add another loop ticking in parallel.
            StopAllCoroutines();
            // Uses an interval of 1 second, and the first refresh runs at once, before the first
            // wait.
            StartCoroutine(StartUpdatingProgressAndCosts(1));
        }

        private void OnStartRepairUnitConfirm(ServerCommandStatus status, StartRepairUnitConfirmVO confirmVo)
        {
            // The lambda is not run here. It becomes the missing-resources dialog's
            // buy-for-hard-currency callback, and when that callback reports Success the start
            // request is sent again for the same ModelUniqueId.
            ProcessConfirmSignal(confirmVo, cmdStatus =>
            {
                if (cmdStatus == CommandStatusEnum.Success)
                {
                    StartRepairUnitSignal.Dispatch(new StartRepairUnitVO() { ModelUniqueId = confirmVo.ModelUniqueId });
                }
            });
        }

        private void OnFinishRepairUnitConfirm(ServerCommandStatus status, FinishRepairUnitConfirmVO confirmVo)
        {
            // With a null callback, the missing-resources dialog for a finish request receives a
            // null OnTapBuyForHardCurrency.
            ProcessConfirmSignal(confirmVo, null);
        }

        private void OnRepairAllUnitsConfirm(ServerCommandStatus status, RepairAllUnitsConfirmVO confirmVo)
        {
            // Closes the waiting panel opened by OnRepairAll before the status is read, so the
            // panel goes away on every outcome.
            ClosePanelSignal.Dispatch(new ScreenIdentifier("WaitingPanel", "Default"));

            // Any status other than the two handled below only closes the waiting panel.
            switch (confirmVo.Status)
            {
                case CommandStatusEnum.Success:
                    // A null unit list on Success changes nothing; each listed unit is patched
                    // through UpdateUnitRepairInfo, which also refreshes the totals.
                    if (confirmVo.Units != null)
                    {
                        for (int i = 0; i < confirmVo.Units.Count; i++)
                        {
                            IPlayerBaseUnitModel unitModel = confirmVo.Units[i];
                            UpdateUnitRepairInfo(unitModel);
                        }
                    }
                    break;
                case CommandStatusEnum.NotEnoughHardCurrency:
                    // Opens the missing hard currency dialog in the foreground with the amount
                    // from the confirmation; its buy action opens the hard currency shop tagged
                    // with the RepairAllUnits click source.
                    OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("MissingHCDialog", "Default"),
                        new MissingHCDialogPropertiesVO()
                        {
                            MissingHardCurrency = confirmVo.MissingHardCurrency,
                            OnBuyHardCurrency = () => OpenShopDialogSignal.Dispatch(ClickSourceIdConstants.RepairAllUnits, ShopTypeEnum.HardCurrencyShop)
                        }), DialogPriority.ForceForeground);
                    break;
            }
        }

        private void UpdateUnitRepairInfo(IPlayerBaseUnitModel unitModel)
        {
            // A null model is ignored.
            if (unitModel != null)
            {
                UnitRepairInfoPropertiesVO unitRepairInfo;
                IUnitlevelItemNodeVO unitLevelInfo = StaticDataService.GetUnitLevel(unitModel.UnitLevelId);
                // Level ids of 0 or below are kept as the level itself, so UnitLevelId 0 gives
                // UnitLevel 0; positive ids are replaced by the Level from static data.
                int level = unitModel.UnitLevelId;
                if (level > 0)
                    level = unitLevelInfo.Level;
                // Units not already in the map are not added, so a confirmation for an unknown
                // UnitId changes nothing.
                if (units.TryGetValue(unitModel.UnitId, out unitRepairInfo))
                {
                    unitRepairInfo.ModelUniqueId = unitModel.EntityKey;
                    unitRepairInfo.UnitLevelId = unitModel.UnitLevelId;
                    unitRepairInfo.HealthPoints = unitModel.HealthPoints;
                    unitRepairInfo.UnitLevel = level;
                    unitRepairInfo.MaxHealthPoints = unitModel.MaxHealthPoints;
                    // Steel cost, repair time and instant-finish cost are computed here by
                    // FormulaService from the model's health values and remaining repair seconds.
                    unitRepairInfo.SteelCost = FormulaService.CalculateUnitRepairCost(unitModel.UnitLevelId, unitModel.HealthPoints, unitModel.MaxHealthPoints);
                    unitRepairInfo.RepairTime = FormulaService.CalculateRepairingUnitTime(unitModel.UnitLevelId, unitModel.HealthPoints, unitModel.MaxHealthPoints);
                    unitRepairInfo.RepairFinishingTimeInFuture = unitModel.RepairFinishingTimeInFuture;
                    unitRepairInfo.InstantFinishCost = FormulaService.CalculateSkipWaitingTimeCost(unitModel.RepairSecondsToFinish);
                    // HasRequiredLevel is set to true for every patched unit.
                    unitRepairInfo.HasRequiredLevel = true;
                    unitRepairInfo.IsRepairing = unitModel.IsRepairing;

                    View.UpdateUnitInfo(unitRepairInfo);
                    // Totals are refreshed at once instead of waiting up to a second for the next
                    // tick.
                    UpdateProgressAndCosts();
                }
            }
        }

        private IEnumerator StartUpdatingProgressAndCosts(float interval)
        {
            // Loops until StopAllCoroutines in OnPropertiesUpdate or OnDialogRemove ends it.
            while (true)
            {
                UpdateProgressAndCosts();
                yield return new WaitForSeconds(interval);
            }
        }

        private void UpdateProgressAndCosts()
        {
            // Sums over all rows what repairing every damaged unit at once would cost in hard
            // currency, and counts the damaged units.
            long repairAllCost = 0;
            int damagedUnitsNum = 0;
            foreach (UnitRepairInfoPropertiesVO unitRepairInfo in units.Values)
            {
                if (unitRepairInfo != null)
                {
                    // For a unit with remaining repair seconds above zero, its instant-finish cost
                    // and current health are recomputed from those seconds, and only that cost
                    // enters the total.
                    if (unitRepairInfo.RepairSecondsToFinish > 0)
                    {
                        long instantFinishCost = FormulaService.CalculateSkipWaitingTimeCost(unitRepairInfo.RepairSecondsToFinish);
                        View.UpdateUnitRepairingInstantFinish(unitRepairInfo.UnitId, instantFinishCost);
                        long healthValue = FormulaService.CalculateRepairingUnitHealth(unitRepairInfo.UnitLevelId, unitRepairInfo.MaxHealthPoints, unitRepairInfo.RepairSecondsToFinish);
                        View.UpdateUnitHealth(unitRepairInfo.UnitId, healthValue, unitRepairInfo.MaxHealthPoints);
                        repairAllCost += instantFinishCost;
                        damagedUnitsNum++;
                    }
                    else if (!unitRepairInfo.IsRepaired)
                    {
                        // A damaged unit not under repair costs hard currency for its steel plus
                        // skipping its full repair time. For example, steel worth 10 and time
                        // worth 8 add 18; with one unit under repair worth 5, the total is 23 over
                        // 2 damaged units. Repaired units add nothing.
                        repairAllCost += FormulaService.CalculateHardCurrencyToReplaceSteel(unitRepairInfo.SteelCost) +
                            FormulaService.CalculateSkipWaitingTimeCost(unitRepairInfo.RepairTime);
                        damagedUnitsNum++;
                    }
                }
            }

            // Player amounts are read again on every tick.
            long steelAmount = ResourcesService.GetPlayerSteelAmount();
            long hardCurrencyAmount = ResourcesService.GetPlayerHardCurrencyAmount();
            View.UpdateAvailableResources(steelAmount, hardCurrencyAmount);
            // The second argument is true when held hard currency covers the total, so 23 needed
            // with 20 held gives false. The third argument is true only when at least one unit is
            // damaged.
            View.UpdateRepairAllCost(repairAllCost, hardCurrencyAmount >= repairAllCost, damagedUnitsNum > 0);
            View.UpdateDamagedUnits(damagedUnitsNum);
        }

        private void OnBack()
        {
            // Back and cancel behave alike: both only close the dialog.
            Close();
        }

        private void OnCancel()
        {
            Close();
        }

        private void OnStartRepair(int unitId)
        {
            TriggerRepairSignal(unitId, false);
        }

        private void OnInstantFinishRepair(int unitId)
        {
            TriggerRepairSignal(unitId, true);
        }

        private void OnRepairAll()
        {
            // The waiting panel opened here is closed in OnRepairAllUnitsConfirm.
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("WaitingPanel", "Default"), PanelLayerType.Loading));
            RepairAllUnitsSignal.Dispatch();
        }

        private void TriggerRepairSignal(int unitId, bool isInstant)
        {
            UnitRepairInfoPropertiesVO unitRepairInfo;
            // An unknown unitId does nothing, and the waiting panel is not opened.
            if (units.TryGetValue(unitId, out unitRepairInfo))
            {
                OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("WaitingPanel", "Default"), PanelLayerType.Loading));

                // Requests use the row's ModelUniqueId, not the UnitId the view passed. The
                // instant path sends a finish request with IsInstant set, and the other path sends
                // a start request.
                if (isInstant)
                {
                    FinishRepairUnitSignal.Dispatch(new FinishRepairUnitVO() { UnitEntityKey = unitRepairInfo.ModelUniqueId, IsInstant = true });
                }
                else
                {
                    StartRepairUnitSignal.Dispatch(new StartRepairUnitVO() { ModelUniqueId = unitRepairInfo.ModelUniqueId });
                }
            }
        }

        private void ProcessConfirmSignal(BaseRepairUnitConfirmVO confirmVo, UnityAction<CommandStatusEnum> onTapBuyForHardCurrencyCallback)
        {
            // Closes the waiting panel opened by TriggerRepairSignal before handling the status;
            // statuses other than the three below do nothing more.
            ClosePanelSignal.Dispatch(new ScreenIdentifier("WaitingPanel", "Default"));

            switch (confirmVo.Status)
            {
                case CommandStatusEnum.Success:
                    UpdateUnitRepairInfo(confirmVo.UnitModel);
                    break;
                case CommandStatusEnum.NotEnoughHardCurrency:
                    // Looks for an insufficient cost entry with resource id 101000001; if there is
                    // none, no dialog opens.
                    CostInfoPropertiesVO hcShortage = confirmVo.Costs.Find(cost => !cost.IsSufficient && cost.ResourceId == 101000001);
                    if (hcShortage != null)
                    {
                        OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("MissingHCDialog", "Default"),
                            new MissingHCDialogPropertiesVO()
                            {
                                MissingHardCurrency = hcShortage.MissingAmount,
                                OnBuyHardCurrency = () => OpenShopDialogSignal.Dispatch(ClickSourceIdConstants.RepairSingleUnit, ShopTypeEnum.HardCurrencyShop)
                            }), DialogPriority.ForceForeground);
                    }
                    break;
                case CommandStatusEnum.NotEnoughResources:
                    // For this status the missing-resources dialog always opens. Amounts for
                    // resource ids 101000002 and 101000003 default to 0 when no insufficient entry
                    // exists for them, and the caller's callback becomes the dialog's
                    // buy-for-hard-currency action.
                    CostInfoPropertiesVO fuelShortage = confirmVo.Costs.Find(cost => !cost.IsSufficient && cost.ResourceId == 101000002);
                    CostInfoPropertiesVO steelShortage = confirmVo.Costs.Find(cost => !cost.IsSufficient && cost.ResourceId == 101000003);
                    OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("MissingResourcesDialog", "Default"),
                        new MissingResourcesDialogPropertiesVO() { MissingFuelAmount = fuelShortage != null ? fuelShortage.MissingAmount : 0, MissingSteelAmount = steelShortage != null ? steelShortage.MissingAmount : 0, OnTapBuyForHardCurrency = onTapBuyForHardCurrencyCallback }
                        ), DialogPriority.ForceForeground);
                    break;
            }
        }
    }
}
