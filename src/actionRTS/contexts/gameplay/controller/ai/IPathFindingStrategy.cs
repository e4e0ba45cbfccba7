using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;

namespace com.elroria.actionRTS.contexts.gameplay.controller.ai
{
    /// <summary>
    /// The cost rules an A* search over the tile grid uses: the estimate to the goal and the cost
    /// of one step.
    /// </summary>
    public interface IPathFindingStrategy
    {
        float Estimate(GridIndex p1, GridIndex p2);
        float CostTo(TileModel node, TileModel neighbor, UnitModel unit);
    }
}
