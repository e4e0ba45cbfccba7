using com.elroria.gameEntity.vos.balancing.items;
using System;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    /// <summary>
    /// A reward: Value of the item XmlId. Type and InventoryLimit are strings.
    /// </summary>
    public interface IRewardItemNodeVO : IItemNodeVO
    {
        Int32 XmlId { get; set; }

        String Type { get; set; }

        Int64 Value { get; set; }

        String InventoryLimit { get; set; }

        Int32 RandomWeight { get; set; }

        Boolean Special { get; set; }
    }
}
