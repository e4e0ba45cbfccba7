using com.elroria.gameEntity.vos.balancing.items;
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    /// <summary>
    /// One level of a support tool with its buffs, costs and tiles.
    /// </summary>
    public interface ISupporttoollevelItemNodeVO : IItemNodeVO
    {
        List<com.elroria.gameEntity.vos.balancing.items.IBuffNodeVO> Buffs { get; }

        List<com.elroria.gameEntity.vos.balancing.cost.ICostNodeVO> Costs { get; }

        List<ITileItemNodeVO> Tiles { get; }

        Int32 SupportToolId { get; set; }

        Int32 Level { get; set; }

        String AssetName { get; set; }
    }
}
