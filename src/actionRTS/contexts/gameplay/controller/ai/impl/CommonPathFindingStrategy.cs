/*
 * Plain path costs: a step to a neighbouring tile costs 1, any other pair costs 1000000, and the
 * estimate is the grid distance. The map passed to the constructor is not kept.
 */
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;

namespace com.elroria.actionRTS.contexts.gameplay.controller.ai.impl
{
    public class CommonPathFindingStrategy : IPathFindingStrategy
    {
        public CommonPathFindingStrategy(MapModel mapModel)
        {
        }

        #region IPathFindingStrategy Contract

        public float Estimate(GridIndex p1, GridIndex p2)
        {
            return GridIndex.Distance(p1, p2);
        }

        public float CostTo(TileModel node, TileModel neighbor, UnitModel unit)
        {
            if (node.Neighbors.Contains(neighbor))
            {
                return 1;
            }
            return 1000000f;
        }

        #endregion
    }
}
