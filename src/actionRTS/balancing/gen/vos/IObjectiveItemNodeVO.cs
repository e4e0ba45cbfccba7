/*
 * Balancing node for an objective: a type string, a target XmlId and an Int64 value.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IObjectiveItemNodeVO : IItemNodeVO
    {
        String Type { get; set; }  

        Int32 XmlId { get; set; }  

        Int64 Value { get; set; }  
    }
}
