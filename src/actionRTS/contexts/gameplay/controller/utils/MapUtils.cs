using System;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.controller.utils
{
    /// <summary>
    /// Grid geometry of battles: which tiles a weapon reaches, from where a target can be hit and
    /// which tiles lie in the shadow of objects that block shots.
    /// Coordinates are tile indices: a tile's center is (Row, Column); the center of an object
    /// is the middle of its footprint, e.g. (4.5, 2.5) for a 2x2 object at (4, 2).
    /// Angles are degrees, 0 pointing to growing rows, 90 to growing columns.
    /// </summary>
    public static class MapUtils
    {
        /// <summary>
        /// Middle of the object's footprint as (row, column).
        /// </summary>
        public static Vector2 CalculateCenter(IVisualComponent component)
        {
            int rows = component.Size != null ? Math.Max(component.Size.Rows, 1) : 1;
            int columns = component.Size != null ? Math.Max(component.Size.Columns, 1) : 1;
            return new Vector2(component.Position.Row + (rows - 1) / 2f, component.Position.Column + (columns - 1) / 2f);
        }

        /// <summary>
        /// True when the point lies inside the cone of shootingAngle degrees centered on
        /// rotationAngle. An angle of 0 or less, or 360 or more, covers every direction.
        /// </summary>
        public static bool IsInsideShootingAngle(Vector2 point, Vector2 center, float rotationAngle, float shootingAngle)
        {
            if (shootingAngle <= 0f || shootingAngle >= 360f)
            {
                return true;
            }

            float dRow = point.x - center.x;
            float dColumn = point.y - center.y;
            if (Math.Abs(dRow) < 0.0001f && Math.Abs(dColumn) < 0.0001f)
            {
                return true;
            }

            float direction = (float)(Math.Atan2(dColumn, dRow) * 180.0 / Math.PI);
            float difference = Mathf.DeltaAngle(rotationAngle, direction);
            return Math.Abs(difference) <= shootingAngle / 2f + 0.0001f;
        }

        /// <summary>
        /// Tiles of the map the weapon reaches from where it stands: between its minimum and
        /// maximum range from its center, and inside its shooting angle.
        /// </summary>
        public static List<GridIndex> CalculateTilesInRange(IWeapon weapon, MapModel map)
        {
            if (weapon == null || map == null || map.Size == null)
            {
                return new List<GridIndex>();
            }

            return CollectTilesInRange(CalculateCenter(weapon), weapon.MinShootingRange, weapon.MaxShootingRange,
                weapon.RotationAngle, weapon.ShootingAngle, map.Size);
        }

        /// <summary>
        /// Tiles between minRange and maxRange from a one-tile shooter standing on position, in
        /// every direction.
        /// </summary>
        public static List<GridIndex> CalculateTilesInRangeForParameters(GridIndex position, int minRange, int maxRange, MapModel map)
        {
            if (map == null || map.Size == null)
            {
                return new List<GridIndex>();
            }

            return CollectTilesInRange(new Vector2(position.Row, position.Column), minRange, maxRange, 0f, 360f, map.Size);
        }

        /// <summary>
        /// Tiles a shooter with the given range can stand on to reach at least one tile of the
        /// target. The target's own tiles are not included.
        /// </summary>
        public static List<GridIndex> CalculateTilesToShootFrom(int minRange, int maxRange, IVisualComponent target, MapModel map)
        {
            List<GridIndex> result = new List<GridIndex>();
            if (target == null || map == null || map.Size == null)
            {
                return result;
            }

            List<GridIndex> targetTiles = target.GetUsedTileIndexes();
            if (targetTiles == null || targetTiles.Count == 0)
            {
                targetTiles = new List<GridIndex> { target.Position };
            }

            HashSet<GridIndex> seen = new HashSet<GridIndex>(targetTiles);
            for (int i = 0; i < targetTiles.Count; i++)
            {
                List<GridIndex> around = CollectTilesInRange(new Vector2(targetTiles[i].Row, targetTiles[i].Column),
                    minRange, maxRange, 0f, 360f, map.Size);
                for (int j = 0; j < around.Count; j++)
                {
                    if (seen.Add(around[j]))
                    {
                        result.Add(around[j]);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The tiles of tilesInRange the source can actually see: a tile is dropped when the line
        /// from the source's center to it crosses a tile of one of the shot blockers (the tile of
        /// a blocker itself stays visible, what lies behind it does not). Shots at air units are
        /// never blocked, nor are those of weapons that ignore shadowing.
        /// </summary>
        public static List<GridIndex> CalculateTilesInRangeWithShadowing(IVisualComponent source, IEnumerable<GridIndex> tilesInRange,
            List<IDestructible> shotBlockers, IUnitModel unit = null)
        {
            List<GridIndex> result = new List<GridIndex>();
            if (tilesInRange == null)
            {
                return result;
            }

            IWeapon weapon = source as IWeapon;
            bool noShadowing = source == null || shotBlockers == null || shotBlockers.Count == 0
                               || (weapon != null && weapon.IsIgnoringShadowing)
                               || (unit != null && unit.Type == UnitType.Air);
            if (noShadowing)
            {
                result.AddRange(tilesInRange);
                return result;
            }

            HashSet<GridIndex> sourceTiles = new HashSet<GridIndex>(source.GetUsedTileIndexes() ?? new List<GridIndex>());
            HashSet<GridIndex> blockingTiles = new HashSet<GridIndex>();
            for (int i = 0; i < shotBlockers.Count; i++)
            {
                IDestructible blocker = shotBlockers[i];
                if (blocker == null || blocker.ModelUniqueId == source.ModelUniqueId)
                {
                    continue;
                }
                if (unit != null && blocker.ModelUniqueId == unit.ModelUniqueId)
                {
                    continue;
                }

                List<GridIndex> used = blocker.GetUsedTileIndexes();
                if (used == null)
                {
                    continue;
                }
                for (int j = 0; j < used.Count; j++)
                {
                    if (!sourceTiles.Contains(used[j]))
                    {
                        blockingTiles.Add(used[j]);
                    }
                }
            }

            Vector2 center = CalculateCenter(source);
            foreach (GridIndex tile in tilesInRange)
            {
                if (!IsLineBlocked(center, tile, blockingTiles))
                {
                    result.Add(tile);
                }
            }

            return result;
        }

        /// <summary>
        /// True when a blocking tile other than the end tile lies on the line from start to the
        /// center of end. A tile counts as on the line when the line passes within half a tile
        /// of its center, strictly between the two ends.
        /// </summary>
        private static bool IsLineBlocked(Vector2 start, GridIndex end, HashSet<GridIndex> blockingTiles)
        {
            if (blockingTiles.Count == 0)
            {
                return false;
            }

            float dRow = end.Row - start.x;
            float dColumn = end.Column - start.y;
            float lengthSquared = dRow * dRow + dColumn * dColumn;
            if (lengthSquared < 0.0001f)
            {
                return false;
            }

            int minRow = (int)Math.Floor(Math.Min(start.x, end.Row));
            int maxRow = (int)Math.Ceiling(Math.Max(start.x, end.Row));
            int minColumn = (int)Math.Floor(Math.Min(start.y, end.Column));
            int maxColumn = (int)Math.Ceiling(Math.Max(start.y, end.Column));

            foreach (GridIndex blocking in blockingTiles)
            {
                if (blocking == end)
                {
                    continue;
                }
                if (blocking.Row < minRow || blocking.Row > maxRow || blocking.Column < minColumn || blocking.Column > maxColumn)
                {
                    continue;
                }

                float pRow = blocking.Row - start.x;
                float pColumn = blocking.Column - start.y;
                float t = (pRow * dRow + pColumn * dColumn) / lengthSquared;
                if (t <= 0f || t >= 1f)
                {
                    continue;
                }

                float closestRow = start.x + t * dRow - blocking.Row;
                float closestColumn = start.y + t * dColumn - blocking.Column;
                if (Math.Abs(closestRow) < 0.5f && Math.Abs(closestColumn) < 0.5f)
                {
                    return true;
                }
            }

            return false;
        }

        private static List<GridIndex> CollectTilesInRange(Vector2 center, int minRange, int maxRange, float rotationAngle,
            float shootingAngle, GridSize mapSize)
        {
            List<GridIndex> result = new List<GridIndex>();
            if (maxRange < 0)
            {
                return result;
            }

            int startRow = Math.Max((int)Math.Ceiling(center.x - maxRange), 0);
            int endRow = Math.Min((int)Math.Floor(center.x + maxRange), mapSize.Rows - 1);
            int startColumn = Math.Max((int)Math.Ceiling(center.y - maxRange), 0);
            int endColumn = Math.Min((int)Math.Floor(center.y + maxRange), mapSize.Columns - 1);

            for (int row = startRow; row <= endRow; row++)
            {
                for (int column = startColumn; column <= endColumn; column++)
                {
                    float dRow = row - center.x;
                    float dColumn = column - center.y;
                    float distance = (float)Math.Sqrt(dRow * dRow + dColumn * dColumn);
                    if (distance < minRange - 0.0001f || distance > maxRange + 0.0001f)
                    {
                        continue;
                    }

                    Vector2 point = new Vector2(row, column);
                    if (IsInsideShootingAngle(point, center, rotationAngle, shootingAngle))
                    {
                        result.Add(new GridIndex(row, column));
                    }
                }
            }

            return result;
        }
    }
}
