/*
 * Balancing node for one building level: rewards, infos, buffs and costs as read-only lists, plus
 * the asset name, BuildingId and Level, the building time, the ids of the required player level
 * and the unlocked unit level, and a flag marking the maximum level.
 */
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IBuildinglevelItemNodeVO : IItemNodeVO
    {
        List<IRewardItemNodeVO> Rewards { get; }  

        List<IInfoItemNodeVO> Infos { get; }  

        List<com.elroria.gameEntity.vos.balancing.items.IBuffNodeVO> Buffs { get; }  

        List<com.elroria.gameEntity.vos.balancing.cost.ICostNodeVO> Costs { get; }  

        String AssetName { get; set; }  

        Int32 BuildingId { get; set; }  

        Int32 Level { get; set; }  

        Int32 BuildingTime { get; set; }  

        Int32 RequiredPlayerLevelId { get; set; }  

        Int32 UnlockUnitLevelId { get; set; }  

        Boolean IsMaxLevel { get; set; }  
    }
}
