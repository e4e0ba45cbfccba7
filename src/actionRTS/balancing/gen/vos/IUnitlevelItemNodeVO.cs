using com.elroria.gameEntity.vos.balancing.items;
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    /// <summary>
    /// One level of a unit, reached at RequiredXp, with its buffs, costs and rewards.
    /// </summary>
    public interface IUnitlevelItemNodeVO : IItemNodeVO
    {
        List<com.elroria.gameEntity.vos.balancing.items.IBuffNodeVO> Buffs { get; }

        List<com.elroria.gameEntity.vos.balancing.cost.ICostNodeVO> Costs { get; }

        List<IRewardItemNodeVO> Rewards { get; }

        String AssetName { get; set; }

        Int32 UnitId { get; set; }

        Int32 Level { get; set; }

        Int64 RequiredXp { get; set; }

        Int32 RepairTime { get; set; }
    }
}
