/*
 * Declares route finding over the tile grid for one unit: to a tile, to a target, or to the
 * nearest tile in range or in minimum range of a target. CreateStrategy supplies the unit's
 * IPathFindingStrategy cost rules for the A* search.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.controller.ai;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;

namespace com.elroria.actionRTS.contexts.gameplay.controller.services
{
    /// <summary>
    /// Finds routes for units over the tile grid.
    /// </summary>
    public interface IPathFindingService
    {
        bool IsUnitTestRunning { get; set; }
        List<GridIndex> FindPath(UnitModel unit, GridIndex finalPos);
        List<GridIndex> FindPath(UnitModel unit, IDestructible target);
        IPathFindingStrategy CreateStrategy(UnitModel unit);
        List<GridIndex> FindPathToNearestPositionInRange(UnitModel unit, IDestructible target);
        List<GridIndex> FindPathToNearestPositionInMinimumRange(UnitModel unit, IDestructible target);
    }
}
