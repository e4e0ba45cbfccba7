/*
 * Balancing node for a building kind: its buffs, several type fields held as strings, a resource
 * id and an unlocked unit id, a maximum count, its footprint and height, and flags for stealth,
 * exploding when moved onto, demolishing and ignoring shadowing.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IBuildingItemNodeVO : IItemNodeVO
    {
        List<com.elroria.gameEntity.vos.balancing.items.IBuffNodeVO> Buffs { get; }  

        /// <summary>
        /// DefenseType, SlotType, Type and TargetType are strings, not the enums of the same names,
        /// so their values must match as text.
        /// </summary>
        String DefenseType { get; set; }  

        String SlotType { get; set; }  

        Int32 ResourceId { get; set; }  

        String Type { get; set; }  

        String TargetType { get; set; }  

        Int32 MaxCount { get; set; }  

        Int32 UnlockUnitId { get; set; }  

        Boolean Stealth { get; set; }  

        Int32 Columns { get; set; }  

        Int32 Rows { get; set; }  

        Int32 Height { get; set; }  

        Boolean ExplodesWhenMovedOnto { get; set; }  

        Boolean Demolishable { get; set; }  

        Boolean IgnoresShadowing { get; set; }  
    }
}
