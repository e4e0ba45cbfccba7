/*
 * Balancing node for an event: a type string plus minimum and maximum player level ids.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IEventItemNodeVO : IItemNodeVO
    {
        String Type { get; set; }  

        Int32 MinPlayerLevelId { get; set; }  

        Int32 MaxPlayerLevelId { get; set; }  
    }
}
