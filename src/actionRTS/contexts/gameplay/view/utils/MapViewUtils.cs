using com.elroria.actionRTS.commons.map.utils.helpers;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using com.elroria.actionRTS.utils.helpers;
using System.Collections.Generic;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.utils
{
    /// <summary>
    /// Utils static class providing useful methods when dealing with the current map and grid index related stuff.
    /// </summary>
    public static class MapViewUtils
    {
        public static Vector3 GetWorldPosition(IMapView map, GridIndex gridIndex)
        {
            // Returns the world position of the cell's origin corner, shifted by the map's
            // TileOffset.
            return map.TileOffset + MapHelper.GetWorldPosition(new Vector2(gridIndex.Column, gridIndex.Row), map.TileSize);
        }

        public static Vector3 GetWorldCenterPosition(IMapView map, GridIndex gridIndex, GridSize size)
        {
            // Returns the centre of a footprint of the given size starting at gridIndex.
            return map.TileOffset + MapHelper.GetWorldCenterPosition(gridIndex, size, map.TileSize);
        }

        /// <summary>
        /// Does not clamp; results can fall outside the grid. See ClampGridIndex.
        /// </summary>
        public static GridIndex GetGridPosition(IMapView map, Vector3 worldPosition)
        {
            // The int cast truncates toward zero. Example: tile size 2 and offset 0 give x = 5 ->
            // column 2, and x = -1 also gives column 0.
            int row = (int)((worldPosition.z - map.TileOffset.z) / map.TileSize);
            int column = (int)((worldPosition.x - map.TileOffset.x) / map.TileSize);
            // GridIndex takes row first, then column.
            return new GridIndex(row, column);
        }

        public static GridIndex ClampGridIndex(IMapView map, GridIndex gridIndex)
        {
            return new GridIndex(Mathf.Clamp(gridIndex.Row, 0, map.GridSize.Rows - 1),
                                Mathf.Clamp(gridIndex.Column, 0, map.GridSize.Columns - 1));
        }

        /// <summary>
        ///  This function returns world position of given worldPositions on Terrain for visuals.
        /// It casts a ray down from above the target position (x,z) onto the Terrain
        /// and, when the Terrain is hit, uses the hit height as y.
        /// </summary>
        public static Vector3 GetWordlPositionOnTerrain(Vector3 worldPosition)
        {
            RaycastHit hit;

            // The ray starts 100 units above the point and reaches 1000 units, so terrain must lie
            // within that range. Only the Terrain layer is hit.
            if (PhysicsX.Raycast(worldPosition + Vector3.up * 100, Vector3.down, out hit, 1000.0f, LayerMask.GetMask("Terrain")))
            {
                // Only y is replaced. On a miss the input position is returned unchanged.
                worldPosition.y = hit.point.y;
            }

            return worldPosition;
        }

        /// <summary>
        /// Each grid index becomes its cell's origin corner, not its centre.
        /// </summary>
        public static List<Vector3> ConvertPathToLocalCoords(List<GridIndex> pathIndices, IMapView mapView)
        {
            List<Vector3> wayPoints = new List<Vector3>();
            for (int i = 0; i < pathIndices.Count; i++)
            {
                GridIndex waypoint = pathIndices[i];
                wayPoints.Add(MapViewUtils.GetWorldPosition(mapView, waypoint));
            }
            return wayPoints;
        }
        
    }
}
