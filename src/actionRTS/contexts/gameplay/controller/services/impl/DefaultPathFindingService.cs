/*
 * Computes grid paths for units with an A*-style search over the map's tiles. The Map property
 * fetches the current map from the injected map service and rebuilds a flat node list whenever the
 * map instance changes. A tile's position in that list indexes the per-search cost, estimate and
 * predecessor arrays. Each search builds a blocked-cell grid from blockers, buildings, towers and
 * units, then expands tiles from an open list kept sorted by cost plus estimate, and walks
 * predecessors back to produce the path. Public overloads pick a strategy that supplies the cost
 * and estimate functions, and the target overload stores the target in a field that the search
 * reads when adding extra neighbours.
 */
using com.elroria.actionRTS.contexts.gameplay.controller.ai;
using com.elroria.actionRTS.contexts.gameplay.controller.ai.impl;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.controller.utils;
using System;
using System.Linq;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map;

namespace com.elroria.actionRTS.contexts.gameplay.controller.services.impl {
    public class DefaultPathFindingService : IPathFindingService {
        /// <summary>
        /// Row-major copy of the map's tiles; a tile's index here is its slot in the g, h and prev
        /// arrays, so the list must match the map being searched.
        /// </summary>
        private List<TileModel> nodes;

        private MapModel _map;
        /// <summary>
        /// Each read asks the map service for the map and rebuilds nodes when the instance differs
        /// from the cached one or nodes was never built. The setter only swaps the cached map, so
        /// the next read still rebuilds if the service returns another instance.
        /// </summary>
        private MapModel Map
        {
            get
            {
                var map = MapService.GetMap();

                if (nodes == null || _map != map)
                {
                    _map = map;

                    InitializeNodes(map);
                }

                return _map;
            }
            set { _map = value; }
        }
        [Inject]
        public IMapService MapService { get; set; }

        /// <summary>
        /// Cost of one step from node to neighbor for the unit; FindPath adds it to the node's
        /// accumulated cost.
        /// </summary>
        public delegate float CostFunction(TileModel node, TileModel neighbor, UnitModel unit);

        /// <summary>
        /// Estimated remaining cost between two positions, added to the accumulated cost to order
        /// the open list.
        /// </summary>
        public delegate float HeuristicFunction(GridIndex startPoint, GridIndex destinationPoint);

        /// <summary>
        /// Target of the current search, read during expansion to add target tiles as neighbours;
        /// the two short FindPath overloads set it, the general overload leaves it as it was.
        /// </summary>
        private IDestructible currentTarget;

        private bool _isUnitTestRunning = false;


        /// <summary>
        /// When true, CreateStrategy returns the common strategy instead of the shot-avoiding one.
        /// </summary>
        public bool IsUnitTestRunning
        {
            get
            {
                return _isUnitTestRunning;
            }
            set
            {
                _isUnitTestRunning = value;
            }
        }

        /// <summary>
        /// Returns the tiles from the unit's position to destination with both ends included, or an
        /// empty list when already there, out of bounds or unreachable. Tiles in ignoreBlockers are
        /// not marked blocked, which lets a path end on an occupied target.
        /// </summary>
        public List<GridIndex> FindPath(UnitModel unit, GridIndex destination, HeuristicFunction estimate, CostFunction cost, List<GridIndex> ignoreBlockers = null)
        {
            List<GridIndex> blocks = new List<GridIndex>();

            if (unit.Position == destination)
            {
                return blocks; // No need to move if already at target
            }
            // Reading Map here rebuilds nodes if the map changed, which must happen before the
            // arrays below are sized from nodes.Count.
            var map = Map;


            // Example: on a map with 10 rows and 12 columns, row 10 or column -1 returns empty
            // before any blocker work.
            if (destination.Row >= map.Tiles.GetLength(0) ||
                destination.Column >= map.Tiles.GetLength(1) ||
                destination.Row < 0 ||
                destination.Column < 0)
            {
                return blocks; // The target is outside the map, unit can not go there
            }
            // The unit's own cell is marked too, but the start is never tested because only
            // neighbours are checked against this grid.
            var blockers = CalculateBlockers(ignoreBlockers);

            GridIndex unitPos = unit.Position;
            GridIndex targetPos = destination;

            float[] g = new float[nodes.Count];
            float[] h = new float[nodes.Count];

            TileModel[] prev = new TileModel[nodes.Count];

            List<TileModel> next = new List<TileModel>();
            List<TileModel> done = new List<TileModel>();

            TileModel start = GetNode(unitPos, map.Tiles);

            if (start == null)
            {
                return blocks; // Can not find origin node
            }

            TileModel end = GetNode(targetPos, map.Tiles);

            if (end == null)
            {
                return blocks; // Can not find destination node
            }

            int startIndex = nodes.IndexOf(start);

            g[startIndex] = 0; // Start has no distance cost
            h[startIndex] = estimate(unitPos, targetPos); // Apply heuristic
            // The start is its own predecessor; GetFromPreviousList stops at the start, so this
            // entry is never followed.
            prev[startIndex] = start; // Start has no previous node

            TileModel u = null;

            next.Add(start);

            // Taking the first element expands the cheapest candidate; the search ends when the
            // destination is taken from the list, not when it is first reached.
            while (next.Count > 0)
            {
                u = next[0];
                int uIndex = nodes.IndexOf(u);
                next.RemoveAt(0);
                if (u == end)
                {
                    blocks = GetFromPreviousList(start, end, prev);
                    return blocks; // Return early when found
                }

                List<TileModel> neighbors = new List<TileModel>();
                // A fresh list, so the target tiles added below do not change the tile's own
                // neighbour list.
                neighbors.AddRange(u.Neighbors);

                AddDiagonalTilesForShootingChecking(neighbors, u, currentTarget);

                for (int b = 0; b < neighbors.Count; b++) // Go through all node neighbors
                {
                    TileModel node = neighbors[b];

                    if (blockers[node.Position.Row, node.Position.Column, unit.HeightLevel])
                    {
                        continue; // Skip blocked positions
                    }

                    float newCost = 0;
                    int nodeIndex = nodes.IndexOf(node);

                    // The cost function gets a clone of the current tile carrying the extended
                    // neighbour list, so u.Neighbors itself is not reassigned.
                    TileModel unitNode = u.Clone() as TileModel;
                    unitNode.Neighbors = neighbors;
                    newCost = g[uIndex] + cost(unitNode, node, unit); // calculates cost from start to this neighbour

                    // A node is updated when unseen or when this route is cheaper than its stored
                    // cost; a done node reached more cheaply is reopened.
                    if ((!next.Contains(node) && !done.Contains(node)) || newCost < g[nodeIndex])
                    {// New node or better way to there
                        prev[nodeIndex] = u; // Set previous node before this (Used to back track at the end)
                        g[nodeIndex] = newCost; // Set cost to get to this node
                        h[nodeIndex] = estimate(node.Position, end.Position); // Calculate the estimated distance (not smaller)

                        if (done.Contains(node))
                        {
                            done.Remove(node); // Remove if in done list
                        }

                        if (!next.Contains(node))
                        {
                            // Example: with open f values 3, 5, 8 and a new f of 5, order ends at
                            // 1 because the loop stops at the first value not smaller, so the new
                            // node goes before the existing 5.
                            float nodeF = g[nodeIndex] + h[nodeIndex];
                            int order = 0;
                            for (int i = 0; i < next.Count; i++) //adds the node in the right place, so the list stays ordered
                            {
                                int orderNodeIndex = nodes.IndexOf(next[i]);
                                float orderNodeF = g[orderNodeIndex] + h[orderNodeIndex];
                                if (orderNodeF < nodeF)
                                {
                                    order = i + 1;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            next.Insert(order, node);
                        }
                    }
                }

                done.Add(u); // Mark node handled (Prevent processing twice)
            }

            // Reached only when the open list empties without taking the destination, so the
            // result is empty.
            return blocks;
        }

        /// <summary>
        /// Follows predecessors from the final node back to the initial one and reverses. Example:
        /// prev of C is B and prev of B is start A, giving C, B, A, reversed to A, B, C.
        /// </summary>
        private List<GridIndex> GetFromPreviousList(TileModel initNode, TileModel finalNode, TileModel[] prevNode)
        {

            List<GridIndex> blocks = new List<GridIndex>();
            TileModel next = finalNode;

            while (next != initNode)
            {
                blocks.Add(next.Position); // Store all the nodes that have been passed at this point
                int nextIndex = nodes.IndexOf(next);

                next = prevNode[nextIndex];
            }

            blocks.Add(initNode.Position); // Add original position
            blocks.Reverse(); // From origin to target
            return blocks;
        }

        /// <summary>
        /// Builds a fresh grid of rows by columns by four height levels for every search. Blockers,
        /// buildings and towers mark each level from HeightLevel for Height levels on every tile
        /// they use, except tiles in ignoredBlockers; units mark only their own cell and do not
        /// consult that list.
        /// </summary>
        private bool[,,] CalculateBlockers(List<GridIndex> ignoredBlockers)
        {
            var map = Map;
            bool[,,] blockers = new bool[map.Size.Rows, map.Size.Columns, 4];

            for (int i = 0; i < map.Blockers.Count; i++)
            {
                BlockerModel b = map.Blockers[i];

                for (int h = b.HeightLevel; h < b.HeightLevel + b.Height; h++)
                {
                    for (int j = 0; j < b.UsedTileIndexes.Count; j++)
                    {
                        GridIndex t = b.UsedTileIndexes[j];
                        if (ignoredBlockers == null || !ignoredBlockers.Contains(t))
                        {
                            blockers[t.Row, t.Column, h] = true; // Store full size of blocker
                        }
                    }
                }
            }

            for (int i = 0; i < map.Buildings.Count; i++)
            {
                BuildingModel b = map.Buildings[i];

                for (int h = b.HeightLevel; h < b.HeightLevel + b.Height; h++)
                {
                    for (int j = 0; j < b.UsedTileIndexes.Count; j++)
                    {
                        GridIndex t = b.UsedTileIndexes[j];
                        if (ignoredBlockers == null || !ignoredBlockers.Contains(t))
                        {
                            blockers[t.Row, t.Column, h] = true; // Store full size of blocker
                        }
                    }
                }
            }

            for (int i = 0; i < map.Towers.Count; i++)
            {
                ITowerModel b = map.Towers[i];

                for (int h = b.HeightLevel; h < b.HeightLevel + b.Height; h++)
                {
                    List<GridIndex> towerTiles = b.GetUsedTileIndexes();
                    for (int j = 0; j < towerTiles.Count; j++)
                    {
                        GridIndex t = towerTiles[j];
                        // Tower tiles are the only ones checked against the map size; tiles past
                        // the last row or column are skipped.
                        if ((t.Row < map.Size.Rows) && (t.Column < map.Size.Columns))
                        {
                            if (ignoredBlockers == null || !ignoredBlockers.Contains(t))
                            {
                                blockers[t.Row, t.Column, h] = true; // Store full size of blocker
                            }
                        }
                    }
                }

            }

            for (int i = 0; i < map.Units.Count; i++)
            {
                UnitModel unit = map.Units[i];

                blockers[unit.Position.Row, unit.Position.Column, unit.HeightLevel] = true;
            }

            return blockers;
        }

        /// <summary>
        /// Plain array lookup with no bounds check of its own.
        /// </summary>
        private TileModel GetNode(GridIndex pos, TileModel[,] tiles)
        {
            return tiles[pos.Row, pos.Column];
        }

        /// <summary>
        /// Fills row by row, so the tile at row r and column c sits at index r times the column
        /// count plus c.
        /// </summary>
        private void InitializeNodes(MapModel map)
        {
            nodes = new List<TileModel>();

            TileModel model;
            var tiles = map.Tiles;
            var rows = tiles.GetLength(0);
            var columns = tiles.GetLength(1);
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < columns; c++)
                {
                    model = tiles[r, c];
                    nodes.Add(model);
                }
            }
        }

        /// <summary>
        /// Clears currentTarget so no target tiles are added as neighbours, and ignores no
        /// blockers.
        /// </summary>
        public List<GridIndex> FindPath(UnitModel unit, GridIndex finalPos)
        {
            currentTarget = null;
            IPathFindingStrategy strategy = CreateStrategy(unit);
            return FindPath(unit, finalPos, strategy.Estimate, strategy.CostTo);
        }

        /// <summary>
        /// Ignores the target's own tiles as blockers so the path can end on the target's position.
        /// </summary>
        public List<GridIndex> FindPath(UnitModel unit, IDestructible target)
        {
            currentTarget = target;
            IPathFindingStrategy strategy = CreateStrategy(unit);
            return FindPath(unit, target.Position, strategy.Estimate, strategy.CostTo, target.GetUsedTileIndexes());
        }

		/// <summary>
		/// Both strategies are built from the current map; the shot-avoiding one also gets the map
		/// service and the unit.
		/// </summary>
		public IPathFindingStrategy CreateStrategy(UnitModel unit) {
			IPathFindingStrategy strategy = null;
			if (IsUnitTestRunning) {
				strategy = new CommonPathFindingStrategy(Map);
			} else {
				strategy = new AvoidShotsPathFindingStrategy (Map, MapService, unit);
			}
			return strategy;
		}

        /// <summary>
        /// Finds the full path to the target, then cuts it at the first step after the start that
        /// lies on a tile from which the unit can shoot the target, keeping that tile last.
        /// Shooting tiles are first reduced by shot blockers between them and the target. Returns
        /// null when no path is found.
        /// </summary>
        public List<GridIndex> FindPathToNearestPositionInRange(UnitModel unit, IDestructible target)
        {
            List<GridIndex> tilesInTargetRange = MapUtils.CalculateTilesToShootFrom(unit.MinShootingRange, unit.MaxShootingRange, target, Map);
            List<IDestructible> shotBlockers = MapService.GetAllShotBlockersInTileRange(target.ModelUniqueId, unit.Type, tilesInTargetRange, false); 

            tilesInTargetRange = MapUtils.CalculateTilesInRangeWithShadowing(target, tilesInTargetRange, shotBlockers, unit);

            tilesInTargetRange = tilesInTargetRange.OrderBy(g => GridIndex.Distance(unit.Position, g)).ToList();

            List<GridIndex> blocks = FindPath(unit, target);

            if (blocks != null && blocks.Count > 0)
            {
                // Starting at 1 means the unit's own tile never ends the path, even if it is
                // already in range.
                for (int i = 1; i < blocks.Count; i++)
                {
                    GridIndex g = blocks[i];
                    if (tilesInTargetRange.Contains(g))
                    {
                        blocks = blocks.GetRange(0, i + 1);
                        break;
                    }
                }
                return blocks;
            }

            return null;
        }

		/// <summary>
		/// Scans in-range tiles nearest first and picks the one whose single-tile path the map
		/// service reports with the fewest enemies, stopping at the first with none; ties keep the
		/// nearer tile. It then paths there and cuts at the first tile that is in range and at
		/// least the minimum shooting range from the target's position.
		/// </summary>
		public List<GridIndex> FindPathToNearestPositionInMinimumRange(UnitModel unit, IDestructible target)
		{
			List<GridIndex> tilesInTargetRange = MapUtils.CalculateTilesToShootFrom(unit.MinShootingRange, unit.MaxShootingRange, target, Map);
            List<IDestructible> shotBlockers = MapService.GetAllShotBlockersInTileRange(target.ModelUniqueId, unit.Type, tilesInTargetRange, false);

            tilesInTargetRange = MapUtils.CalculateTilesInRangeWithShadowing(target, tilesInTargetRange, shotBlockers, unit); 

            tilesInTargetRange = tilesInTargetRange.OrderBy(g => GridIndex.Distance(unit.Position, g)).ToList();

			int optimalTileIndex = -1;
			int lowestEnemyCount = -1;

			for (int i = 0; i < tilesInTargetRange.Count; i++) {
				int enemyCount = MapService.GetEnemiesOnPathWithRangeShadowing(unit, tilesInTargetRange.GetRange(i, 1)).Count;
				if (enemyCount < lowestEnemyCount || lowestEnemyCount == -1) {
					lowestEnemyCount = enemyCount;
					optimalTileIndex = i;
					if (lowestEnemyCount == 0) {
						break;
					}
				}
			}

			// No candidate tile means there is no shooting position to move to.
			if (optimalTileIndex == -1) {
				return null;
			}

			List<GridIndex> blocks = FindPath(unit, tilesInTargetRange [optimalTileIndex]);
			if (blocks != null && blocks.Count > 0)
			{
				for (int i = 1; i < blocks.Count; i++)
				{
					GridIndex g = blocks[i];
                    if (tilesInTargetRange.Contains(g) && GridIndex.Distance(g, target.Position) >= unit.MinShootingRange)
                    {
                        blocks = blocks.GetRange(0, i + 1);
                        break;
                    }
				}
				return blocks;
			}

			return null;
		}


        /// <summary>
        /// When a target is set and the current tile is not one of its tiles, adds every target
        /// tile whose distance to the current tile is below 2, so the search can step onto the
        /// target, diagonally as well.
        /// </summary>
        public void AddDiagonalTilesForShootingChecking(List<TileModel> neighbors, TileModel node, IDestructible target)
        {
            if (target != null)
            {
                List<GridIndex> targetedPositions = target.GetUsedTileIndexes();
                if (targetedPositions.Contains(node.Position))
                {
                    //we don't want to check diagonal tiles for destructibles placed on 2x2 tiles
                    //since this would result will producing invalid paths (units walking diagonally through 4 tiles ...)
                    return;
                }

                for (int i = 0; i < targetedPositions.Count; i++)
                {
                    if (GridIndex.Distance(targetedPositions[i], node.Position) < 2)
                    {
                        neighbors.Add(GetNode(targetedPositions[i], Map.Tiles));
                    }
                }
            }
        }
    }
}
