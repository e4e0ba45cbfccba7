using com.elroria.gameEntity.vos.balancing.items;
using System;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    /// <summary>
    /// A tile offset given by row and column.
    /// </summary>
    public interface ITileItemNodeVO : IItemNodeVO
    {
        Int32 Row { get; set; }

        Int32 Col { get; set; }
    }
}
