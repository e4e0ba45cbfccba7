/*
 * Balancing node for a point event condition: a type string, a target id, an amount per event
 * point and a random weight.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IPointeventconditionItemNodeVO : IItemNodeVO
    {
        String Type { get; set; }  

        Int32 TargetId { get; set; }  

        Int32 AmountPerEventPoint { get; set; }  

        Int32 RandomWeight { get; set; }  
    }
}
