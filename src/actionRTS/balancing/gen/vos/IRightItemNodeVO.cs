using com.elroria.gameEntity.vos.balancing.items;
using System;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    /// <summary>
    /// An alliance right given to ranks below ApplicableBelowRank.
    /// </summary>
    public interface IRightItemNodeVO : IItemNodeVO
    {
        Int32 XmlId { get; set; }

        Int32 ApplicableBelowRank { get; set; }
    }
}
