using com.elroria.gameEntity.vos.balancing.items;
using System;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    /// <summary>
    /// A rating object placed on a map, with its footprint.
    /// </summary>
    public interface IRatingobjectItemNodeVO : IItemNodeVO
    {
        String AssetName { get; set; }

        Int32 Columns { get; set; }

        Int32 Rows { get; set; }

        Int32 Height { get; set; }
    }
}
