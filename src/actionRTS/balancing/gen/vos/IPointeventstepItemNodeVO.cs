/*
 * Balancing node for a point event step: its rewards, a type string, the points required as Int64,
 * and a TopXValue.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IPointeventstepItemNodeVO : IItemNodeVO
    {
        List<IRewardItemNodeVO> Rewards { get; }  

        String Type { get; set; }  

        Int64 RequiredPoints { get; set; }  

        Int32 TopXValue { get; set; }  
    }
}
