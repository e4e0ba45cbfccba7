/*
 * An entry in a consumable's AllowedUnits list that names one unit by its XmlId.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IAllowedUnitItemNodeVO : IItemNodeVO
    {
        Int32 XmlId { get; set; }  
    }
}
