/*
 * Path-finding costs that steer a unit away from tiles enemy weapons can hit. The constructor
 * counts, for every map tile, how many enemy weapon entries reach it with range shadowing applied,
 * as seen by the given unit. CostTo and Estimate add that count times smartFactor to the plain
 * distance costs. For example, stepping onto a neighbour covered by two weapons costs 1 + 2 * 2 =
 * 5 instead of 1, so a longer path through unwatched tiles can win.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.controller.ai.impl
{
    public class AvoidShotsPathFindingStrategy : IPathFindingStrategy
    {
        /// <summary>
        /// Danger counts indexed [row, column], sized to the map when the strategy is built. The
        /// counts are not refreshed afterwards, so a new strategy is needed when enemy positions
        /// change.
        /// </summary>
        int[,] ranges;
        /// <summary>
        /// Weight applied to each danger count; raising it makes the search accept longer detours
        /// to avoid fire.
        /// </summary>
        private float smartFactor = 2.0f;

        #region IPathFindingStrategy Contract

        public AvoidShotsPathFindingStrategy(MapModel map, IMapService mapService, UnitModel unit)
        {
            ranges = new int[map.Size.Rows, map.Size.Columns];

            List<WeaponShadowingVO> enemyWeapons = mapService.GetAllEnemiesOnMapWithRangeShadowing(unit);
            for (int weaponPosition = 0; weaponPosition < enemyWeapons.Count; weaponPosition++)
            {
                List<GridIndex> tilesInRangeWithShadowing = enemyWeapons[weaponPosition].TilesInRangeWithShadowing;
                for (int i = 0; i < tilesInRangeWithShadowing.Count; i++)
                {
                    GridIndex rangedTile = tilesInRangeWithShadowing[i];
                    // Each tile index from the shadowing data indexes the array directly, so every
                    // index must lie inside the map size.
                    ranges[rangedTile.Row, rangedTile.Column]++;
                }
            }
        }

        public float CostTo(TileModel node, TileModel neighbor, UnitModel unit)
        {
            if (node.Neighbors.Contains(neighbor))
            {
                return 1 + ranges[neighbor.Position.Row, neighbor.Position.Column]*smartFactor;
            }
            // Non-adjacent pairs get a huge cost so the search never treats them as a direct step.
            return 1000000f;
        }

        public float Estimate(GridIndex p1, GridIndex p2)
        {
            // The heuristic adds the danger count of the starting tile p1 to the grid distance.
            return GridIndex.Distance(p1, p2) + ranges[p1.Row, p1.Column]*smartFactor;
        }

        /// <summary>
        /// Sums danger counts along the straight line from p1 to p2. The loop starts at 1, so the
        /// start tile is excluded.
        /// </summary>
        private int CalculateShootAmount(GridIndex p1, GridIndex p2)
        {
            List<GridIndex> raytrace = Raytrace(p1, p2);
            int result = 0;
            for (int i = 1; i < raytrace.Count; i++)
            {
                result += ranges[raytrace[i].Row, raytrace[i].Column];
            }
            return result;
        }

        /// <summary>
        /// Walks a grid line from p1 to p2 one axis step at a time, using an error term like
        /// Bresenham's, with Row as x and Column as y. The result includes both endpoints. For
        /// (0,0) to (2,1): p = 1, dx = 4, dy = 2. The walk gives (0,0), then x moves with p = -1 to
        /// (1,0), then y moves with p = 3 to (1,1), then x moves to (2,1), which matches p2 and
        /// stops.
        /// </summary>
        private List<GridIndex> Raytrace(GridIndex p1, GridIndex p2)
        {
            List<GridIndex> tiles = new List<GridIndex>();
            int x1 = p1.Row;
            int y1 = p1.Column;
            int x2 = p2.Row;
            int y2 = p2.Column;
            float dx = Mathf.Abs(x2 - x1);
            float dy = Mathf.Abs(y2 - y1);
            int currentX = x1;
            int currentY = y1;
            int xinc = (x2 > x1) ? 1 : -1;
            int yinc = (y2 > y1) ? 1 : -1;
            float p = dx - dy;
            dx *= 2;
            dy *= 2;
            // The loop bound uses the doubled deltas, so it always leaves room to reach p2; the
            // equality check below ends the walk there.
            for (int i = 1 + (int) dx + (int) dy; i > 0; i--)
            {
                var t = new GridIndex(currentX, currentY);
                tiles.Add(new GridIndex(currentX, currentY));
                if (t == p2)
                {
                    break;
                }
                if (p > 0)
                {
                    currentX += xinc;
                    p -= dy;
                }
                else
                {
                    currentY += yinc;
                    p += dx;
                }
            }
            return tiles;
        }

        #endregion
    }
}
