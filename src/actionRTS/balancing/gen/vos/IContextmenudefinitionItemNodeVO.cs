/*
 * Balancing node with an XmlId and a read-only list of the context definition states that belong
 * to it.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IContextmenudefinitionItemNodeVO : IItemNodeVO
    {
        List<IContextdefinitionstateItemNodeVO> Contextdefinitionstates { get; }  

        Int32 XmlId { get; set; }  
    }
}
