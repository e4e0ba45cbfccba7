/*
 * Balancing node for one player level: its rewards, buffs and costs, PlayerId and Level, the XP
 * required, whether it unlocks PvP, and how many units are allowed.
 */
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IPlayerlevelItemNodeVO : IItemNodeVO
    {
        List<IRewardItemNodeVO> Rewards { get; }  

        List<com.elroria.gameEntity.vos.balancing.items.IBuffNodeVO> Buffs { get; }  

        List<com.elroria.gameEntity.vos.balancing.cost.ICostNodeVO> Costs { get; }  

        Int32 PlayerId { get; set; }  

        Int32 Level { get; set; }  

        /// <summary>
        /// Int64 lets required XP go beyond Int32's maximum of 2,147,483,647.
        /// </summary>
        Int64 RequiredXp { get; set; }  

        Boolean UnlocksPvp { get; set; }  

        Int32 AllowedUnitAmount { get; set; }  
    }
}
