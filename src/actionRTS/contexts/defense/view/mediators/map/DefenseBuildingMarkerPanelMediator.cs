/*
 * Keeps the building marker panel in step with the defense map. On register it subscribes to the
 * confirm signals, the level-up event and the singleton DefenseView's VisualObjectChanged event,
 * then passes the view its camera, a marker-target resolver and a screen offset. A properties
 * update sets the player level and adds markers for the listed buildings. Each successful confirm
 * then adds, updates or removes single markers, or clears them all, and a swapped visual object
 * re-targets its existing marker. OnPanelRemove undoes every subscription made in OnPanelRegister,
 * so the two lists must be changed together.
 */
using System.Linq;
using com.elroria.actionRTS.commons.model;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.common.view.views;
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.view.views;
using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.network.enums;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.defense.view.mediators.map
{
    public class DefenseBuildingMarkerPanelMediator : PanelMediator<BuildingMarkerPanelView, BuildingMarkerPanelPropertiesVO>
    {
        /// <summary>
        /// Name of the VisualAnchors anchor looked up on a building's visual; only that exact
        /// string matches.
        /// </summary>
        private const string DefenseBuildingMarkerId = "Health Bar";
        /// <summary>
        /// Passed to View.Init together with the camera; how the view applies it to marker
        /// placement is decided inside the view.
        /// </summary>
        private readonly Vector2 buildingMarkerScreenOffset = new Vector2(50f, 60f);

        [Inject]
        public FinishBuildingConstructionConfirmSignal FinishBuildingConstructionConfirmSignal { get; set; }

        [Inject]
        public FinishItemUpgradeConfirmSignal FinishItemUpgradeConfirmSignal { get; set; }

        [Inject]
        public PerformAutoLayoutConfirmSignal PerformAutoLayoutConfirmSignal { get; set; }

        [Inject]
        public PlaceItemConfirmSignal PlaceItemConfirmSignal { get; set; }

        [Inject]
        public PlayerLevelUpEventSignal PlayerLevelUpEventSignal { get; set; }

        [Inject]
        public RemoveAllItemsConfirmSignal RemoveAllItemsConfirmSignal { get; set; }

        [Inject]
        public RemoveItemConfirmSignal RemoveItemConfirmSignal { get; set; }

        [Inject]
        public StartBuildingUpgradeConfirmSignal StartBuildingUpgradeConfirmSignal { get; set; }

        [Inject]
        public StartUpgradeItemConfirmSignal StartUpgradeItemConfirmSignal { get; set; }

        protected override void OnPanelRegister()
        {
            DefenseView.Instance.VisualObjectChanged += OnVisualObjectChanged;
            StartUpgradeItemConfirmSignal.AddListener(OnStartUpgradeItemConfirm);
            FinishItemUpgradeConfirmSignal.AddListener(OnFinishItemUpgradeConfirm);
            StartBuildingUpgradeConfirmSignal.AddListener(OnStartBuildingUpgradeConfirm);
            FinishBuildingConstructionConfirmSignal.AddListener(OnFinishBuildingConstructionConfirm);
            PlaceItemConfirmSignal.AddListener(OnPlaceItemConfirm);
            PerformAutoLayoutConfirmSignal.AddListener(OnPerformAutoLayoutConfirm);
            RemoveItemConfirmSignal.AddListener(OnRemoveItemConfirm);
            RemoveAllItemsConfirmSignal.AddListener(OnRemoveAllItemsConfirm);
            PlayerLevelUpEventSignal.AddListener(OnPlayerLevelUpEvent);
            // Init comes after the subscriptions; the resolver passed here is whichever
            // GetBuildingMarkerTarget overload fits the delegate type View.Init declares.
            View.Init(DefenseView.Instance.Camera.Camera, GetBuildingMarkerTarget, buildingMarkerScreenOffset);
        }

        protected override void OnPanelRemove()
        {
            // Without this removal the singleton DefenseView would keep calling
            // OnVisualObjectChanged after the panel is gone.
            DefenseView.Instance.VisualObjectChanged -= OnVisualObjectChanged;
            StartUpgradeItemConfirmSignal.RemoveListener(OnStartUpgradeItemConfirm);
            FinishItemUpgradeConfirmSignal.RemoveListener(OnFinishItemUpgradeConfirm);
            StartBuildingUpgradeConfirmSignal.RemoveListener(OnStartBuildingUpgradeConfirm);
            FinishBuildingConstructionConfirmSignal.RemoveListener(OnFinishBuildingConstructionConfirm);
            PlaceItemConfirmSignal.RemoveListener(OnPlaceItemConfirm);
            PerformAutoLayoutConfirmSignal.RemoveListener(OnPerformAutoLayoutConfirm);
            RemoveItemConfirmSignal.RemoveListener(OnRemoveItemConfirm);
            RemoveAllItemsConfirmSignal.RemoveListener(OnRemoveAllItemsConfirm);
            PlayerLevelUpEventSignal.RemoveListener(OnPlayerLevelUpEvent);
        }

        protected override void OnPropertiesUpdate(BuildingMarkerPanelPropertiesVO newScreenProperties)
        {
            // Level display is switched off for defense markers, but PlayerLevel is still set for
            // the view's use.
            View.ShowLevel = false;
            View.PlayerLevel = newScreenProperties.PlayerLevel;
            View.AddBuildingMarkers(newScreenProperties.Buildings);
        }

        /// <summary>
        /// Picks the transform a marker follows. A null visual gives null. A visual with a
        /// VisualAnchors component that has an anchor under DefenseBuildingMarkerId gives that
        /// anchor. Any other visual gives its own root transform.
        /// </summary>
        private Transform GetBuildingMarkerTarget(GameObject visualObject)
        {
            if (visualObject == null)
            {
                return null;
            }

            // GetComponentInChildren also checks the visual object itself, so an anchors component
            // on the root is found too.
            var visualAnchors = visualObject.GetComponentInChildren<VisualAnchors>();
            if (visualAnchors != null && visualAnchors.TryGetAnchor(DefenseBuildingMarkerId, out var markerAnchor))
            {
                return markerAnchor;
            }

            return visualObject.transform;
        }

        /// <summary>
        /// Maps a server key to a target through the item view's current visual object; an unknown
        /// key gives null.
        /// </summary>
        private Transform GetBuildingMarkerTarget(ServerEntityKey buildingId)
        {
            var defenseItemView = DefenseView.Instance.GetItemById(buildingId);
            if (defenseItemView == null)
            {
                return null;
            }

            return GetBuildingMarkerTarget(defenseItemView.VisualObject);
        }

        private void OnFinishBuildingConstructionConfirm(ServerCommandStatus status, FinishBuildingConstructionConfirmVO vo)
        {
            // Unlike the other handlers, this one also checks the transport-level
            // ServerCommandStatus, so both the request and the command must have succeeded.
            if (status == ServerCommandStatus.NO_ERROR && vo.Status == CommandStatusEnum.Success)
            {
                // The as-cast yields null when the building does not implement
                // IContextMenuItemModel.
                View.AddOrUpdateBuildingMarker(vo.Slot.Building as IContextMenuItemModel);
            }
        }

        private void OnFinishItemUpgradeConfirm(FinishItemUpgradeConfirmVO vo, CommandStatusEnum status)
        {
            // Only Success is handled; every other status leaves the markers unchanged.
            switch (status)
            {
                case CommandStatusEnum.Success:
                    View.AddOrUpdateBuildingMarker(vo.UpgradingItem as IContextMenuItemModel);
                    break;
            }
        }

        private void OnPerformAutoLayoutConfirm(PerformAutoLayoutConfirmVO vo)
        {
            if (vo.Status == CommandStatusEnum.Success)
            {
                // Each entry of DefenseItemChanges is passed on, so every item the auto layout
                // touched gets its marker added or refreshed.
                foreach (var defenseItem in vo.DefenseItemChanges)
                {
                    View.AddOrUpdateBuildingMarker(defenseItem as IContextMenuItemModel);
                }
            }
        }

        private void OnPlaceItemConfirm(PlaceItemConfirmVO vo)
        {
            if (vo.Status == CommandStatusEnum.Success)
            {
                View.AddOrUpdateBuildingMarker(vo.DefenseItem as IContextMenuItemModel);
            }
        }

        private void OnPlayerLevelUpEvent(System.Collections.Generic.List<PlayerLevelUpEventVO> vos)
        {
            // With several level-ups in one batch only the last entry's level is applied; an empty
            // list gives null, and the level stays as it was.
            var playerLevelUpEvent = vos.LastOrDefault();
            if (playerLevelUpEvent != null)
            {
                View.PlayerLevel = playerLevelUpEvent.PlayerLevel;
            }
        }

        private void OnRemoveAllItemsConfirm(RemoveAllItemsConfirmVO vo)
        {
            if (vo.Status == CommandStatusEnum.Success)
            {
                // Removes every marker at once instead of one per item.
                View.Clear();
            }
        }

        private void OnRemoveItemConfirm(RemoveItemConfirmVO vo)
        {
            if (vo.Status == CommandStatusEnum.Success)
            {
                View.RemoveBuildingMarker(vo.RemovedItem as IContextMenuItemModel);
            }
        }

        private void OnStartBuildingUpgradeConfirm(StartBuildingUpgradeConfirmVO vo, CommandStatusEnum status)
        {
            if (status == CommandStatusEnum.Success)
            {
                View.AddOrUpdateBuildingMarker(vo.Slot.Building as IContextMenuItemModel);
            }
        }

        private void OnStartUpgradeItemConfirm(StartUpgradeItemConfirmVO vo)
        {
            if (vo.Status == CommandStatusEnum.Success)
            {
                View.AddOrUpdateBuildingMarker(vo.UpgradingItem as IContextMenuItemModel);
            }
        }

        private void OnVisualObjectChanged(IVisualComponent item, GameObject visualObject)
        {
            // The item is cast straight to IBattleEntity to get the ModelUniqueId the markers are
            // keyed by.
            var buildingMarker = View.GetBuildingMarker(((IBattleEntity)item).ModelUniqueId);
            // Only an existing marker is re-targeted; this event never creates one.
            if (buildingMarker != null)
            {
                // The new visual goes through the anchor resolver, so a null visual gives the
                // marker a null target.
                buildingMarker.SetTarget(GetBuildingMarkerTarget(visualObject));
            }
        }
    }
}
