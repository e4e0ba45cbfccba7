using com.elroria.gameEntity.vos.balancing.items;
using System;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    /// <summary>
    /// A building a support tool does not affect, named by XmlId.
    /// </summary>
    public interface IUnaffectedBuildingItemNodeVO : IItemNodeVO
    {
        Int32 XmlId { get; set; }
    }
}
