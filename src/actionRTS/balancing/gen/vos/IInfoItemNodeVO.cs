/*
 * Balancing node pairing an XmlId with a double Value, listed as Infos by building levels.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IInfoItemNodeVO : IItemNodeVO
    {
        Int32 XmlId { get; set; }  

        Double Value { get; set; }  
    }
}
