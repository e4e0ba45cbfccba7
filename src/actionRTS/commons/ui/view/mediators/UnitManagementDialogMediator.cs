/*
 * Mediates a dialog that pages through a list of units for equipping consumables and repairing
 * units. View taps dispatch equip, unequip, repair and shop signals. Their confirm signals write
 * the updated unit and inventory back into PreviousScreenProperties and redraw the view.
 * _currentUnitIndex marks the displayed unit in UnitInfoList and is shared by every handler.
 * Results that arrive when the matching state is not ready are held in the two pending fields
 * until the next properties update. At most one coroutine ticks the repair progress of the
 * displayed unit, and it is stopped on close, remove and unit change.
 */
using System.Collections;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.commands.network.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.utils.tracking.constants;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.ui.vos;
using com.elroria.network.enums;
using UnityEngine;
using UnityEngine.Events;
using com.elroria.actionRTS.contexts.main.view.signals.server;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.commands;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class UnitManagementDialogMediator : DialogMediator<UnitManagementDialogView, UnitManagementDialogPropertiesVO>
    {
        [Inject]
        public EquipConsumableSignal EquipConsumableSignal { get; set; }

        [Inject]
        public EquipConsumableConfirmSignal EquipConsumableConfirmSignal { get; set; }

        [Inject]
        public UnequipConsumableSignal UnequipConsumableSignal { get; set; }

        [Inject]
        public UnequipConsumableConfirmSignal UnequipConsumableConfirmSignal { get; set; }

        [Inject]
        public StartRepairUnitSignal StartRepairUnitSignal { get; set; }

        [Inject]
        public FinishRepairUnitSignal FinishRepairUnitSignal { get; set; }

        [Inject]
        public StartRepairUnitConfirmSignal StartRepairUnitConfirmSignal { get; set; }

        [Inject]
        public FinishRepairUnitConfirmSignal FinishRepairUnitConfirmSignal { get; set; }

        [Inject]
        public OpenShopDialogSignal OpenShopDialogSignal { get; set; }

        [Inject]
        public IFormulaService FormulaService { get; set; }

        [Inject]
        public GetAllPlayerInventoryItemsSignal GetAllPlayerInventoryItemsSignal { get; set; }

        [Inject]
        public GetAllPlayerInventoryItemsConfirmSignal GetAllPlayerInventoryItemsConfirmSignal { get; set; }

        /// <summary>
        /// Stays -1 until a properties update finds the unit whose id matches UnitEntityId.
        /// </summary>
        private int _currentUnitIndex = -1;
        private Coroutine _repairCoroutine;
        /// <summary>
        /// Holds a repair result that arrived while there were no screen properties;
        /// OnPropertiesUpdate applies it once and clears it.
        /// </summary>
        private IPlayerBaseUnitModel _pendingUnitInfoUpdate;
        /// <summary>
        /// Holds the inventory list from the get-all-items confirm until the next properties update
        /// puts it into the new properties.
        /// </summary>
        private List<IPlayerInventoryItemVO> _pendingPlayerInventoryList;

        #region init/remove

        protected override void OnDialogRegister()
        {
            View.InitDialog(OnDialogClosed, ShowNextUnit, ShowPreviousUnit, OnEquipConsumableTapped, OnUnequipConsumableTapped, OnConsumableInfoTapped, OnConsumableSlotChanged, OnUnitRepairTapped, OnSkipUnitRepairTapped, OnTapItemShopButton);
            EquipConsumableConfirmSignal.AddListener(OnEquipConsumableConfirm);
            UnequipConsumableConfirmSignal.AddListener(OnUnequipConsumableConfirm);
            StartRepairUnitConfirmSignal.AddListener(OnUnitRepairConfirmed);
            FinishRepairUnitConfirmSignal.AddListener(OnUnitRepairConfirmed);
            // Both the start and finish repair confirms go to the same handler. Every listener
            // added here is removed in OnDialogRemove, so no handler runs after removal.
            GetAllPlayerInventoryItemsConfirmSignal.AddListener(OnGetAllPlayerInventoryItemsConfirm);
        }

        protected override void OnDialogRemove()
        {
            EquipConsumableConfirmSignal.RemoveListener(OnEquipConsumableConfirm);
            UnequipConsumableConfirmSignal.RemoveListener(OnUnequipConsumableConfirm);
            StartRepairUnitConfirmSignal.RemoveListener(OnUnitRepairConfirmed);
            FinishRepairUnitConfirmSignal.RemoveListener(OnUnitRepairConfirmed);
            GetAllPlayerInventoryItemsConfirmSignal.RemoveListener(OnGetAllPlayerInventoryItemsConfirm);
            if (_repairCoroutine != null)
            {
                StopCoroutine(_repairCoroutine);
            }
        }

        #endregion

        #region general ui handling

        private void OnDialogClosed()
        {
            // Sends the consumable selection still pending in the view before closing, so a change
            // is not lost by closing the dialog.
            SaveCurrentUnitChanges(View.GetCurrentlySelectedConsumableLevelId(), View.GetCurrentlySelectedConsumableEquipAmount());
            if (_repairCoroutine != null)
            {
                StopCoroutine(_repairCoroutine);
            }
            Close();
        }

        protected override void OnDialogRestored()
        {
            // Only requests the inventory. The result is stored as pending and reaches the view on
            // the next properties update.
            GetAllPlayerInventoryItemsSignal.Dispatch();
        }

        protected override void OnPropertiesUpdate(UnitManagementDialogPropertiesVO newScreenProperties)
        {
            // Finds the index of the requested unit. If no entry matches, _currentUnitIndex keeps
            // its previous value.
            for (int i = 0; i < newScreenProperties.UnitInfoList.Count; i++)
            {
                UnitInfoVO unitInfo = newScreenProperties.UnitInfoList[i];
                if (unitInfo.UnitEntityId == newScreenProperties.UnitEntityId)
                {
                    _currentUnitIndex = i;
                    break;
                }
            }
            
            // The pending inventory is applied before View.Show, so the view draws the refreshed
            // items.
            if (_pendingPlayerInventoryList != null)
            {
                newScreenProperties.PlayerInventoryItems = _pendingPlayerInventoryList;
                _pendingPlayerInventoryList = null;
            }

            View.Show(_currentUnitIndex, newScreenProperties);

            // The pending repair is applied after Show, now that properties exist. RepairUnit then
            // also restarts the timer if this is the displayed unit.
            if (_pendingUnitInfoUpdate != null)
            {
                RepairUnit(_pendingUnitInfoUpdate, newScreenProperties);
                _pendingUnitInfoUpdate = null;
            }
            CheckAndStartUnitRepairCoroutine(newScreenProperties.UnitInfoList[_currentUnitIndex]);
        }

        private void ShowNextUnit()
        {
            // Saves the current unit's selection before the index moves, because
            // SaveCurrentUnitChanges reads the unit at _currentUnitIndex.
            SaveCurrentUnitChanges(View.GetCurrentlySelectedConsumableLevelId(), View.GetCurrentlySelectedConsumableEquipAmount());
            // Wraps forward; with 3 units, index 2 becomes (2 + 1) % 3 = 0.
            _currentUnitIndex = (_currentUnitIndex + 1) % PreviousScreenProperties.UnitInfoList.Count;
            // Keeps UnitEntityId in step with the displayed unit, so later properties updates
            // reselect the same unit.
            PreviousScreenProperties.UnitEntityId = PreviousScreenProperties.UnitInfoList[_currentUnitIndex].UnitEntityId;
            View.UpdateView(_currentUnitIndex);
            CheckAndStartUnitRepairCoroutine(PreviousScreenProperties.UnitInfoList[_currentUnitIndex]);
        }

        private void ShowPreviousUnit()
        {
            SaveCurrentUnitChanges(View.GetCurrentlySelectedConsumableLevelId(), View.GetCurrentlySelectedConsumableEquipAmount());
            _currentUnitIndex--;
            if (_currentUnitIndex < 0)
            {
                // Wraps backward; with 3 units, index 0 becomes -1 and then -1 + 3 = 2.
                _currentUnitIndex += PreviousScreenProperties.UnitInfoList.Count;
            }
            PreviousScreenProperties.UnitEntityId = PreviousScreenProperties.UnitInfoList[_currentUnitIndex].UnitEntityId;
            View.UpdateView(_currentUnitIndex);
            CheckAndStartUnitRepairCoroutine(PreviousScreenProperties.UnitInfoList[_currentUnitIndex]);
        }

        #endregion


        #region consumable handling

        /// <summary>
        /// A level id of 0 dispatches nothing. When called from OnEquipConsumableTapped, the amount
        /// takes its default of 0.
        /// </summary>
        private void SaveCurrentUnitChanges(int consumableLevelId, int consumableAmount = 0)
        {
            if (consumableLevelId != 0)
            {
                // Targets the unit at _currentUnitIndex, so callers must save before changing that
                // index.
                EquipConsumableSignal.Dispatch(new EquipConsumableVO()
                {
                    UnitEntityId = PreviousScreenProperties.UnitInfoList[_currentUnitIndex].UnitEntityId,
                    ConsumableLevelId = consumableLevelId,
                    Amount = consumableAmount
                });
            }
        }

        private void OnConsumableInfoTapped(ConsumableItemVO consumableItemVo)
        {
            OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("ConsumableInfoDialog", "Default"), new ConsumableInfoDialogPropertiesVO { DialogState = ConsumableInfoDialogStateEnum.InfoOnly, ItemVo = consumableItemVo }), DialogPriority.ForceForeground);
        }

        private void OnEquipConsumableTapped(int consumableLevelId)
        {
            SaveCurrentUnitChanges(consumableLevelId);
        }

        private void OnUnequipConsumableTapped(int consumableLevelId)
        {
            UnequipConsumableSignal.Dispatch(new UnequipConsumableVO()
            {
                UnitEntityId = PreviousScreenProperties.UnitInfoList[_currentUnitIndex].UnitEntityId,
                ConsumableLevelId = consumableLevelId
            });
        }

        private void OnUnequipConsumableConfirm(UnequipConsumableConfirmVO confirmVo, CommandStatusEnum status)
        {
            // Failed or empty results leave the properties and view as they are.
            if (confirmVo != null && status == CommandStatusEnum.Success)
            {
                UpdateProperties(confirmVo.UpdatedUnit, confirmVo.PlayerInventoryList);
            }
        }
        
        private void OnEquipConsumableConfirm(EquipConsumableConfirmVO confirmVo, CommandStatusEnum status)
        {
            if (confirmVo != null && status == CommandStatusEnum.Success)
            {
                UpdateProperties(confirmVo.UpdatedUnit, confirmVo.PlayerInventoryList);
            }
        }

        /// <summary>
        /// Saves the selection for the old slot before SelectedSlotType switches to the new one.
        /// </summary>
        private void OnConsumableSlotChanged(ConsumableSlotType consumableSlot)
        {
            SaveCurrentUnitChanges(View.GetCurrentlySelectedConsumableLevelId(), View.GetCurrentlySelectedConsumableEquipAmount());
            PreviousScreenProperties.SelectedSlotType = consumableSlot;
        }

        private void UpdateProperties(UnitInfoVO updatedUnit, List<IPlayerInventoryItemVO> inventoryItemList)
        { 
            
            // Empties the list object held so far, then replaces the reference with the confirmed
            // list.
            PreviousScreenProperties.PlayerInventoryItems.Clear();
            PreviousScreenProperties.PlayerInventoryItems = inventoryItemList;
            // Replaces every entry whose id matches the updated unit. The loop does not stop at
            // the first hit.
            for (int i = 0; i < PreviousScreenProperties.UnitInfoList.Count; i++)
            {
                UnitInfoVO unitInfo = PreviousScreenProperties.UnitInfoList[i];
                if (unitInfo.UnitEntityId == updatedUnit.UnitEntityId)
                {
                    PreviousScreenProperties.UnitInfoList[i] = updatedUnit;
                }
            }

            // Redraws the whole dialog at the current index with the changed properties.
            View.Show(_currentUnitIndex, PreviousScreenProperties);
        }

        #endregion

        #region unit repair handling

        private void OnUnitRepairTapped()
        {
            UnitInfoVO unitInfo = PreviousScreenProperties.UnitInfoList[_currentUnitIndex];

            // The repair request identifies the unit by its server key, not by UnitEntityId.
            StartRepairUnitVO repairUnitVo = new StartRepairUnitVO()
            {
                ModelUniqueId = unitInfo.ServerEntityKey
            };

            StartRepairUnitSignal.Dispatch(repairUnitVo);
        }

        private void OnSkipUnitRepairTapped()
        {
            UnitInfoVO unitInfo = PreviousScreenProperties.UnitInfoList[_currentUnitIndex];

            FinishRepairUnitVO repairUnitVo = new FinishRepairUnitVO
            {
                UnitEntityKey = unitInfo.ServerEntityKey,
                IsInstant = true
            };
            FinishRepairUnitSignal.Dispatch(repairUnitVo);
        }

        private void OnUnitRepairConfirmed(ServerCommandStatus status, BaseRepairUnitConfirmVO confirmVo)
        {
            // Switches on the status inside confirmVo, not the status parameter. Any status not
            // listed here is ignored.
            switch (confirmVo.Status)
            {
                case CommandStatusEnum.Success:
                    // Applies the repair result to the currently held properties.
                    RepairUnit(confirmVo.UnitModel, PreviousScreenProperties);

                    break;
                case CommandStatusEnum.NotEnoughHardCurrency:
                    // The missing-currency dialog opens only if an insufficient cost with this
                    // resource id is present; otherwise nothing is shown.
                    CostInfoPropertiesVO missingHardCurrencyCostInfo = confirmVo.Costs.Find(cost => !cost.IsSufficient && cost.ResourceId == 101000001);
                    if (missingHardCurrencyCostInfo != null)
                    {
                        OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("MissingHCDialog", "Default"),
                            new MissingHCDialogPropertiesVO
                            {
                                MissingHardCurrency = missingHardCurrencyCostInfo.MissingAmount,
                                OnBuyHardCurrency = delegate
                                {
                                    // Buying from the missing-currency dialog opens the
                                    // hard-currency shop, tagged with the single-unit repair click
                                    // source.
                                    OpenShopDialogSignal.Dispatch(ClickSourceIdConstants.RepairSingleUnit, ShopTypeEnum.HardCurrencyShop);
                                }
                            }), DialogPriority.ForceForeground);
                    }

                    break;
                case CommandStatusEnum.NotEnoughResources:
                    CostInfoPropertiesVO missingSteelCostInfo = confirmVo.Costs.Find(cost => !cost.IsSufficient && cost.ResourceId == 101000003);
                    // Unlike the case above, this dialog opens even when no matching cost is
                    // found, with a missing amount of 0.
                    OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("MissingResourcesDialog", "Default"),
                        new MissingResourcesDialogPropertiesVO
                        {
                            MissingSteelAmount = missingSteelCostInfo?.MissingAmount ?? 0,
                            OnTapBuyForHardCurrency = delegate(CommandStatusEnum hcStatusEnum)
                            {
                                // After a successful buy for hard currency, the repair is
                                // requested again for the same unit id taken from the confirm.
                                if (hcStatusEnum == CommandStatusEnum.Success)
                                {
                                    StartRepairUnitVO repairUnitVo = new StartRepairUnitVO()
                                    {
                                        ModelUniqueId = confirmVo.ModelUniqueId
                                    };

                                    StartRepairUnitSignal.Dispatch(repairUnitVo);
                                }
                            }
                        }), DialogPriority.ForceForeground);
                    break;
            }
        }

        /// <summary>
        /// Null properties mean the dialog has not received any yet, so the result is parked in
        /// _pendingUnitInfoUpdate.
        /// </summary>
        private void RepairUnit(IPlayerBaseUnitModel unitModel, UnitManagementDialogPropertiesVO screenProperties)
        {
            if (screenProperties != null)
            {
                List<UnitInfoVO> unitInfoList = screenProperties.UnitInfoList;
                // Matches UnitEntityId against the model's UnitId. A unit missing from the list is
                // ignored.
                int unitIndex = unitInfoList.FindIndex(unitInfo => unitInfo.UnitEntityId == unitModel.UnitId);
                if (unitIndex != -1)
                {
                    UnitInfoVO unitInfoVo = unitInfoList[unitIndex];
                    unitInfoVo.RepairFinishingTimeInFuture = unitModel.RepairFinishingTimeInFuture;
                    // A finishing time at or below zero is treated as no repair running, so health
                    // jumps straight to maximum.
                    if (unitInfoVo.RepairFinishingTimeInFuture <= 0.0f)
                    {
                        unitInfoVo.UnitHealth = unitInfoVo.UnitMaxHealth;
                    }

                    // Only the displayed unit gets its timer restarted; the others just keep their
                    // updated data until they are shown.
                    if (unitIndex == _currentUnitIndex)
                    {
                        CheckAndStartUnitRepairCoroutine(unitInfoVo);
                    }
                }
            }
            else
            {
                _pendingUnitInfoUpdate = unitModel;
            }
        }

        private void CheckAndStartUnitRepairCoroutine(UnitInfoVO selectedUnit)
        {
            // Stops any running timer first, so at most one repair coroutine exists at a time.
            if (_repairCoroutine != null)
            {
                StopCoroutine(_repairCoroutine);
            }

            // The finishing time is compared with Time.realtimeSinceStartup. With a finish at 130
            // and a clock of 100, 30 seconds remain and the coroutine starts; otherwise the
            // overview is redrawn once.
            if (selectedUnit.RepairFinishingTimeInFuture - Time.realtimeSinceStartup > 0)
            {
                _repairCoroutine = StartCoroutine(UpdateUnitRepairCoroutine(selectedUnit));
            }
            else
            {
                View.UpdateUnitOverview();
            }
        }

        private IEnumerator UpdateUnitRepairCoroutine(UnitInfoVO unitInfo)
        {
            // Each pass recomputes the skip cost and partial health from the remaining seconds.
            // The loop ends once the remaining time drops to zero or below, without a final
            // redraw.
            float remainingRepairTime = unitInfo.RepairFinishingTimeInFuture - Time.realtimeSinceStartup;
            while (remainingRepairTime > 0.0f)
            {
                unitInfo.RepairSkipHardCurrencyCost = FormulaService.CalculateSkipWaitingTimeCost(remainingRepairTime);
                unitInfo.UnitHealth = FormulaService.CalculateRepairingUnitHealth(unitInfo.UnitLevelId, unitInfo.UnitMaxHealth, remainingRepairTime);
                View.UpdateUnitOverview();
                // Ticks once per second of real time, the clock the remaining time uses.
                yield return new WaitForSecondsRealtime(1.0f);
                remainingRepairTime = unitInfo.RepairFinishingTimeInFuture - Time.realtimeSinceStartup;
            }
        }
        
        private void OnTapItemShopButton()
        {
            // Both the item shop button and the shop's own tab use the ItemShop click source.
            OpenShopDialogSignal.Dispatch(ClickSourceIdConstants.ItemShop, ShopTypeEnum.ItemShop);
        }

        private void OnGetAllPlayerInventoryItemsConfirm(List<IPlayerInventoryItemVO> playerInventoryItems)
        {
            // Only stores the list. Nothing redraws until OnPropertiesUpdate consumes it.
            _pendingPlayerInventoryList = playerInventoryItems;
        }
        
        #endregion


    }
}
