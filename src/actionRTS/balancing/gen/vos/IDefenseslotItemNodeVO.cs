/*
 * Balancing node for a defense slot: its type string, footprint and height, and the defenses
 * allowed in it, listed by XmlId.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IDefenseslotItemNodeVO : IItemNodeVO
    {
        List<IAllowedDefenseItemNodeVO> Alloweddefenses { get; }  

        String Type { get; set; }  

        Int32 Columns { get; set; }  

        Int32 Rows { get; set; }  

        Int32 Height { get; set; }  
    }
}
