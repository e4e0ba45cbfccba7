using com.elroria.gameEntity.vos.balancing.items;
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    /// <summary>
    /// A support tool; LogicType is a string, and the tiles give its area.
    /// </summary>
    public interface ISupporttoolItemNodeVO : IItemNodeVO
    {
        List<IUnaffectedBuildingItemNodeVO> UnaffectedBuildings { get; }

        List<ITileItemNodeVO> Tiles { get; }

        String LogicType { get; set; }
    }
}
