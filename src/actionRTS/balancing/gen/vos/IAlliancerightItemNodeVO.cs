using com.elroria.gameEntity.vos.balancing.items;
using System;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    /// <summary>
    /// A right that an alliance rank can hold; it carries only the item id and name.
    /// </summary>
    public interface IAlliancerightItemNodeVO : IItemNodeVO
    {
    }
}
