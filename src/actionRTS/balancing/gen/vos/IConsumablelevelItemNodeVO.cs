/*
 * Balancing node that holds the buffs and costs of a consumable level, keyed by ConsumableId and
 * Level.
 */
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IConsumablelevelItemNodeVO : IItemNodeVO
    {
        List<com.elroria.gameEntity.vos.balancing.items.IBuffNodeVO> Buffs { get; }  

        List<com.elroria.gameEntity.vos.balancing.cost.ICostNodeVO> Costs { get; }  

        Int32 ConsumableId { get; set; }  

        Int32 Level { get; set; }  
    }
}
