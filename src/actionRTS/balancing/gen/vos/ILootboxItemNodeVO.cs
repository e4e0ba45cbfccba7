using com.elroria.gameEntity.vos.balancing.items;
using System;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    /// <summary>
    /// A loot box; it carries only the item id and name.
    /// </summary>
    public interface ILootboxItemNodeVO : IItemNodeVO
    {
    }
}
