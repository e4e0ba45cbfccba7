/*
 * Balancing node for a slot in the player base: its costs, a type string, the id of its default
 * building level, the id of the required player level, and a locked flag.
 */
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IPlayerbaseslotItemNodeVO : IItemNodeVO
    {
        List<com.elroria.gameEntity.vos.balancing.cost.ICostNodeVO> Costs { get; }  

        String Type { get; set; }  

        Int32 DefaultBuildingLevelId { get; set; }  

        Int32 RequiredPlayerLevelId { get; set; }  

        Boolean IsLocked { get; set; }  
    }
}
