/*
 * Balancing node for a consumable: the units allowed to use it, its slot type and consume type as
 * strings, and a default stack size.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IConsumableItemNodeVO : IItemNodeVO
    {
        List<IAllowedUnitItemNodeVO> AllowedUnits { get; }  

        String SlotType { get; set; }  

        String ConsumeType { get; set; }  

        Int32 DefaultStackSize { get; set; }  
    }
}
