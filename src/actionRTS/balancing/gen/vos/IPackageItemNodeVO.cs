/*
 * Balancing node for a package: its costs and rewards, a type string, whether it is sold in the
 * shop, a priority, a maximum package count and a minimum player level id.
 */
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IPackageItemNodeVO : IItemNodeVO
    {
        List<com.elroria.gameEntity.vos.balancing.cost.ICostNodeVO> Costs { get; }  

        List<IRewardItemNodeVO> Rewards { get; }  

        String Type { get; set; }  

        Boolean SoldInShop { get; set; }  

        Int32 Priority { get; set; }  

        Int32 MaxPackageCount { get; set; }  

        Int32 MinPlayerLevelId { get; set; }  
    }
}
