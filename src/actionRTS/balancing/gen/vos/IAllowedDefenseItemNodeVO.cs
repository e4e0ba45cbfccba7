/*
 * An entry in a defense slot's Alloweddefenses list that names one defense by its XmlId.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IAllowedDefenseItemNodeVO : IItemNodeVO
    {
        Int32 XmlId { get; set; }  
    }
}
