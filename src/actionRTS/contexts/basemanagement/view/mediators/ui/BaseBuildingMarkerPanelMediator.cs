/*
 * Keeps the building marker panel in step with the player's base. The view gets a camera and a
 * lookup that turns a building key into the transform a marker should follow. Markers are filled
 * from the panel properties and then patched one at a time as server confirmations arrive.
 * Construction start, upgrade start and construction finish add or refresh a marker, demolition
 * removes one, and level-up events update the player level held by the view. Listeners are added
 * in OnPanelRegister and removed in OnPanelRemove, so each handler is only live while the panel is
 * registered.
 */
using com.elroria.actionRTS.commons.model;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.views.basemanagement;
using com.elroria.actionRTS.contexts.common.view.views;
using com.elroria.actionRTS.contexts.main.controller.commands.network.vos;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.network.enums;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui
{
    public class BaseBuildingMarkerPanelMediator : PanelMediator<BuildingMarkerPanelView, BuildingMarkerPanelPropertiesVO>
    {
        [Inject]
        public FinishBuildingConstructionConfirmSignal FinishBuildingConstructionConfirmSignal { get; set; }

        [Inject]
        public PlayerLevelUpEventSignal PlayerLevelUpEventSignal { get; set; }

        [Inject]
        public StartBuildingConstructionConfirmSignal StartBuildingConstructionConfirmSignal { get; set; }

        [Inject]
        public StartBuildingUpgradeConfirmSignal StartBuildingUpgradeConfirmSignal { get; set; }

        [Inject]
        public DemolishBuildingConfirmSignal DemolishBuildingConfirmSignal { get; set; }

        protected override void OnPanelRegister()
        {
            StartBuildingConstructionConfirmSignal.AddListener(OnStartBuildingConstructionConfirm);
            StartBuildingUpgradeConfirmSignal.AddListener(OnStartBuildingUpgradeConfirm);
            FinishBuildingConstructionConfirmSignal.AddListener(OnFinishBuildingConstructionConfirm);
            PlayerLevelUpEventSignal.AddListener(OnPlayerLevelUpEvent);

            DemolishBuildingConfirmSignal.AddListener(OnDemolishBuilding);

            BaseManagementView baseManagementView = BaseManagementView.Instance;
            // The view receives the base camera and GetBuildingMarkerTarget as a callback, so
            // marker targets are resolved from the base scene by the view rather than stored in
            // this mediator; Vector2.zero is passed as the third argument.
            View.Init(baseManagementView.Camera.Camera, GetBuildingMarkerTarget, Vector2.zero);
        }

        protected override void OnPanelRemove()
        {
            StartBuildingConstructionConfirmSignal.RemoveListener(OnStartBuildingConstructionConfirm);
            StartBuildingUpgradeConfirmSignal.RemoveListener(OnStartBuildingUpgradeConfirm);
            FinishBuildingConstructionConfirmSignal.RemoveListener(OnFinishBuildingConstructionConfirm);
            PlayerLevelUpEventSignal.RemoveListener(OnPlayerLevelUpEvent);

            DemolishBuildingConfirmSignal.RemoveListener(OnDemolishBuilding);
        }

        protected override void OnPropertiesUpdate(BuildingMarkerPanelPropertiesVO newScreenProperties)
        {
            View.PlayerLevel = newScreenProperties.PlayerLevel;
            View.AddBuildingMarkers(newScreenProperties.Buildings);
        }

        /// <summary>
        /// Returns null when the base has no slot view for the key. Otherwise it prefers the anchor
        /// whose Id is "BuildingMarker" and falls back to the slot's own transform when the slot
        /// has no VisualAnchors or no such anchor.
        /// </summary>
        private Transform GetBuildingMarkerTarget(ServerEntityKey buildingId)
        {
            BuildingSlotView slotView = BaseManagementView.Instance.GetSlotView(buildingId);
            if (slotView == null)
            {
                return null;
            }

            VisualAnchor visualAnchor = slotView.VisualAnchors != null ? slotView.VisualAnchors.Anchors.FirstOrDefault(anchor => anchor.Id == "BuildingMarker") : null;
            return visualAnchor != null ? visualAnchor.Anchor : slotView.transform;
        }

        private void OnFinishBuildingConstructionConfirm(ServerCommandStatus status, FinishBuildingConstructionConfirmVO vo)
        {
            // Requires both the transport result (ServerCommandStatus.OK) and the command result
            // (Success); a command that was delivered but rejected leaves the marker unchanged.
            if (status == ServerCommandStatus.OK && vo.Status == CommandStatusEnum.Success)
            {
                // The as-cast yields null when the building does not implement
                // IContextMenuItemModel.
                View.AddOrUpdateBuildingMarker(vo.Slot.Building as IContextMenuItemModel);
            }
        }

        private void OnPlayerLevelUpEvent(List<PlayerLevelUpEventVO> vos)
        {
            // Only the last event in a batch matters: with events for levels 5 and 6 the view ends
            // at 6, and an empty list leaves the level unchanged.
            var vo = vos.LastOrDefault();
            if (vo != null)
                View.PlayerLevel = vo.PlayerLevel;
        }

        private void OnStartBuildingConstructionConfirm(StartBuildingConstructionConfirmVO vo, CommandStatusEnum status)
        {
            if (status == CommandStatusEnum.Success)
            {
                View.AddOrUpdateBuildingMarker(vo.Slot.Building as IContextMenuItemModel);
            }
        }

        private void OnStartBuildingUpgradeConfirm(StartBuildingUpgradeConfirmVO vo, CommandStatusEnum status)
        {
            if (status == CommandStatusEnum.Success)
            {
                View.AddOrUpdateBuildingMarker(vo.Slot.Building as IContextMenuItemModel);
            }
        }

        private void OnDemolishBuilding(DemolishBuildingConfirmVO vo, CommandStatusEnum status)
        {
            if (status == CommandStatusEnum.Success)
            {
                // Demolition carries the building model itself rather than a slot, and only a
                // successful demolish removes its marker.
                View.RemoveBuildingMarker(vo.BuildingModel as IContextMenuItemModel);
            }
        }
    }
}
