using com.elroria.gameEntity.vos.balancing.items;
using System;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    /// <summary>
    /// A chapter of the saga map.
    /// </summary>
    public interface ISagamapchapterItemNodeVO : IItemNodeVO
    {
        String AssetName { get; set; }
    }
}
