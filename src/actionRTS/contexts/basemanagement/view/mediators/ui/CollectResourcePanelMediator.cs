/*
 * Drives the resource bubbles shown over producing buildings. The view is set up from the panel
 * properties with CollectResource as the tap handler, which only dispatches a collect request for
 * the slot id. The server's collect confirmation then updates that slot's bubble and the fuel and
 * steel storage flags. When something was collected, it also shows a floating number at the slot.
 * Construction start, upgrade start and construction finish reset a slot's bubble to not full,
 * demolition removes it, and any resource change recomputes the storage flags. Listeners exist
 * only between OnPanelRegister and OnPanelRemove.
 */
using System;
using com.elroria.actionRTS.commons.constants;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.views.basemanagement;
using com.elroria.actionRTS.contexts.basemanagement.view.views.ui;
using com.elroria.actionRTS.contexts.main.controller.commands.network.vos;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.contexts.main.view.signals.server;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.network.enums;
using UnityEngine.Events;

namespace com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui
{
    public class CollectResourcePanelMediator : PanelMediator<CollectResourcePanelView, CollectResourcePropertiesVO>
    {
        /// <summary>
        /// Compared with a building's ResourceId to tell fuel producers from the rest; any other id
        /// is handled as steel in this mediator.
        /// </summary>
        private const int FuelResourceId = 101000002;

        #region Signals

        [Inject]
        public CollectResourcesSignal CollectResourceSignal { get; set; }

        [Inject]
        public CollectResourcesConfirmSignal CollectResourceConfirmSignal { get; set; }

        [Inject]
        public StartBuildingConstructionConfirmSignal StartBuildingConstructionConfirmSignal { get; set; }

        [Inject]
        public StartBuildingUpgradeConfirmSignal StartBuildingUpgradeConfirmSignal { get; set; }

        [Inject]
        public FinishBuildingConstructionConfirmSignal FinishBuildingConstructionConfirmSignal { get; set; }

        [Inject]
        public ResourcesChangedSignal ResourcesChangedSignal { get; set; }

        [Inject]
        public ShowFloatingNumberSignal ShowFloatingNumber { get; set; }
        
        [Inject]
        public DemolishBuildingConfirmSignal DemolishBuildingConfirmSignal { get; set; }

        #endregion

        protected override void OnPropertiesUpdate(CollectResourcePropertiesVO newScreenProperties)
        {
            View.SetupResourceBubbles(newScreenProperties, CollectResource);
        }

        protected override void OnPanelRegister()
        {
            CollectResourceConfirmSignal.AddListener(OnCollectResourceConfirm);
            StartBuildingConstructionConfirmSignal.AddListener(OnBuildingConstructionStarted);
            StartBuildingUpgradeConfirmSignal.AddListener(OnBuildingUpgradeStarted);
            FinishBuildingConstructionConfirmSignal.AddListener(OnBuildingConstructionFinished);
            ResourcesChangedSignal.AddListener(OnResourcesChanged);

            DemolishBuildingConfirmSignal.AddListener(OnDemolishBuilding);
        }

        protected override void OnPanelRemove()
        {
            CollectResourceConfirmSignal.RemoveListener(OnCollectResourceConfirm);
            StartBuildingConstructionConfirmSignal.RemoveListener(OnBuildingConstructionStarted);
            StartBuildingUpgradeConfirmSignal.RemoveListener(OnBuildingUpgradeStarted);
            FinishBuildingConstructionConfirmSignal.RemoveListener(OnBuildingConstructionFinished);
            ResourcesChangedSignal.RemoveListener(OnResourcesChanged);

            DemolishBuildingConfirmSignal.RemoveListener(OnDemolishBuilding);
        }

        private void CollectResource(int slotId)
        {
            CollectResourceSignal.Dispatch(slotId);
        }

        private void OnCollectResourceConfirm(CollectResourceConfirmVO collectResourceConfirmVo)
        {
            IPlayerBaseSlotModel slotModel = collectResourceConfirmVo.SlotModel;

            // A confirmation without a slot model changes nothing, not even the storage flags.
            if(slotModel == null)
                return;
            
            // The bubble's full state follows the storage for the resource the building produces:
            // a fuel building uses IsFuelStorageFull, and every other building uses
            // IsSteelStorageFull.
            bool isStorageFull = collectResourceConfirmVo.IsSteelStorageFull;
            if (slotModel.Building.ResourceId == FuelResourceId)
                isStorageFull = collectResourceConfirmVo.IsFuelStorageFull;

            View.UpdateResourceBubble(isStorageFull, slotModel);
            View.UpdateStorageStatus(collectResourceConfirmVo.IsFuelStorageFull, collectResourceConfirmVo.IsSteelStorageFull);

            // The icon follows the building's resource, but the value prefers CollectedFuel
            // whenever fuel was collected. For example, a fuel building with IsFuelCollected set
            // and CollectedFuel 40 shows a positive 40 with the fuel icon at the slot view's
            // position.
            if (collectResourceConfirmVo.IsFuelCollected || collectResourceConfirmVo.IsSteelCollected)
            {
                ShowFloatingNumber.Dispatch(new FloatingNumberVO
                {
                    Type = FloatingNumberType.Positive,
                    Icon = slotModel.Building.ResourceId == FuelResourceId ? FloatingNumberIcon.Fuel : FloatingNumberIcon.Steel,
                    Value = collectResourceConfirmVo.IsFuelCollected ? collectResourceConfirmVo.CollectedFuel : collectResourceConfirmVo.CollectedSteel,
                    TargetPosition = BaseManagementView.Instance.GetSlotView(slotModel.SlotID).transform.position
                });
            }
        }

        private void OnBuildingConstructionStarted(StartBuildingConstructionConfirmVO confirmVo, CommandStatusEnum status)
        {
            // Runs for every construction start confirmation, whatever its status, and marks the
            // slot's bubble as not full.
            View.UpdateResourceBubble(false, confirmVo.Slot);
        }

        private void OnBuildingConstructionFinished(ServerCommandStatus serverStatus, FinishBuildingConstructionConfirmVO confirmVo)
        {
            // Resets the bubble for the confirmed slot for any serverStatus value.
            View.UpdateResourceBubble(false, confirmVo.Slot);
        }

        private void OnBuildingUpgradeStarted(StartBuildingUpgradeConfirmVO confirmVo, CommandStatusEnum status)
        {
            // Unlike construction start, upgrade start only resets the bubble on success.
            if (status == CommandStatusEnum.Success)
            {
                View.UpdateResourceBubble(false, confirmVo.Slot);
            }
        }

        private void OnResourcesChanged(ResourcesChangedVO vo)
        {
            // Storage counts as full at or above its maximum: 500 of 500 fuel is full, while 499
            // is not.
            bool isFuelFull = vo.PlayerCurrentFuelAmount >= vo.PlayerMaxFuelAmount;
            bool isSteelFull = vo.PlayerCurrentSteelAmount >= vo.PlayerMaxSteelAmount;
            View.UpdateStorageStatus(isFuelFull, isSteelFull);
        }
        
        private void OnDemolishBuilding(DemolishBuildingConfirmVO confirmVo, CommandStatusEnum status)
        {
            if (status == CommandStatusEnum.Success)
            {
                // The bubble is removed by slot id, taken from the confirmed slot model.
                View.RemoveResourceBubble(confirmVo.SlotModel.SlotID);
            }
        }
    }
}
