using com.elroria.gameEntity.vos.balancing.items;
using System;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    /// <summary>
    /// A player title reached with RequiredPvpPoints; Type is a string.
    /// </summary>
    public interface ITitleItemNodeVO : IItemNodeVO
    {
        String Type { get; set; }

        Int32 RequiredPvpPoints { get; set; }
    }
}
