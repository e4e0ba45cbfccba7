/*
 * Balancing node for a PvP retention chest: its rewards and the number of PvP stars it needs,
 * AmountPvpStars.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IPvpretentionchestItemNodeVO : IItemNodeVO
    {
        List<IRewardItemNodeVO> Rewards { get; }  

        Int32 AmountPvpStars { get; set; }  
    }
}
