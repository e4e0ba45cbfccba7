/*
 * Maps each building's ModelUniqueId to a pooled marker, so adding the same building again updates
 * its marker instead of making a second one. Init should come before markers are added: a marker
 * gets the camera and offset only when it is first taken from the pool. The target resolver is
 * read on every add or update. Removing or clearing returns markers to the pool, and setting
 * PlayerLevel re-initialises every marker with the building it already holds.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.commons.model;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    /// <summary>
    /// One marker per building, following the building on screen. The panel is told the camera and
    /// how to find a building's transform (Init), then gets the buildings to mark.
    /// </summary>
    public class BuildingMarkerPanelView : PanelScreenView
    {
        public GameObjectPool MarkerPool = new GameObjectPool();

        private readonly Dictionary<ServerEntityKey, BuildingMarkerView> markers = new Dictionary<ServerEntityKey, BuildingMarkerView>();
        private Camera markerCamera;
        private Func<ServerEntityKey, Transform> getTarget;
        private Vector2 screenOffset;
        private int playerLevel;

        /// <summary>
        /// Read on each marker Init; changing it alone does not refresh existing markers until the
        /// next PlayerLevel set or add.
        /// </summary>
        public bool ShowLevel { get; set; } = true;

        /// <summary>Level the upgrade hints are checked against; setting it refreshes them.</summary>
        public int PlayerLevel
        {
            get { return playerLevel; }
            set
            {
                playerLevel = value;
                foreach (BuildingMarkerView marker in markers.Values)
                {
                    // Each marker's stored Building is used, so the buildings do not need to be
                    // passed again.
                    marker.Init(marker.Building, playerLevel, ShowLevel);
                }
            }
        }

        public void Init(Camera camera, Func<ServerEntityKey, Transform> targetResolver, Vector2 offset)
        {
            markerCamera = camera;
            getTarget = targetResolver;
            screenOffset = offset;
        }

        public void AddBuildingMarkers(List<IContextMenuItemModel> buildings)
        {
            if (buildings == null)
            {
                return;
            }
            foreach (IContextMenuItemModel building in buildings)
            {
                AddOrUpdateBuildingMarker(building);
            }
        }

        public void AddOrUpdateBuildingMarker(IContextMenuItemModel building)
        {
            if (building == null)
            {
                return;
            }
            BuildingMarkerView marker;
            // A marker is taken only for an unknown id. Camera and offset are set only here, so
            // calling Init after a marker exists does not reach that marker.
            if (!markers.TryGetValue(building.ModelUniqueId, out marker))
            {
                marker = MarkerPool.Get<BuildingMarkerView>();
                if (marker == null)
                {
                    // When the pool is exhausted, the building is not recorded, so a later add for
                    // it tries again.
                    return;
                }
                marker.SetCamera(markerCamera);
                marker.SetScreenOffset(screenOffset);
                markers[building.ModelUniqueId] = marker;
            }
            // Without a resolver, the marker keeps whatever target it already had, which is none
            // for a fresh one.
            if (getTarget != null)
            {
                marker.SetTarget(getTarget(building.ModelUniqueId));
            }
            marker.Init(building, playerLevel, ShowLevel);
        }

        public void RemoveBuildingMarker(IContextMenuItemModel building)
        {
            BuildingMarkerView marker;
            if (building != null && markers.TryGetValue(building.ModelUniqueId, out marker))
            {
                markers.Remove(building.ModelUniqueId);
                // A null building or one without a marker is ignored.
                MarkerPool.Return(marker.gameObject);
            }
        }

        /// <summary>The marker of the building; null when it has none.</summary>
        public BuildingMarkerView GetBuildingMarker(ServerEntityKey buildingId)
        {
            BuildingMarkerView marker;
            return markers.TryGetValue(buildingId, out marker) ? marker : null;
        }

        public void Clear()
        {
            foreach (BuildingMarkerView marker in markers.Values)
            {
                MarkerPool.Return(marker.gameObject);
            }
            // The dictionary is cleared after the loop because it cannot be changed while its
            // values are being enumerated.
            markers.Clear();
        }
    }
}
