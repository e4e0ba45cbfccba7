/*
 * Balancing node for an alliance rank, with a numeric Rank and a read-only list of its rights.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IAlliancerankItemNodeVO : IItemNodeVO
    {
        List<IRightItemNodeVO> Rights { get; }  

        Int32 Rank { get; set; }  
    }
}
