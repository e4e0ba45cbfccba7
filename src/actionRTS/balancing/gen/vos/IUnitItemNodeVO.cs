/*
 * Describes a unit type's balancing data as properties that an xml node class fills: its buffs,
 * its type strings, its grid footprint and its height.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    /// <summary>
    /// A unit's base data; Type and TargetType are strings.
    /// </summary>
    public interface IUnitItemNodeVO : IItemNodeVO
    {
        List<com.elroria.gameEntity.vos.balancing.items.IBuffNodeVO> Buffs { get; }

        String Type { get; set; }

        String TargetType { get; set; }

        /// <summary>
        /// UnitItemXmlNodeVO sets this to -1 when the attribute is left out.
        /// </summary>
        Int32 FixedHeightLevel { get; set; }

        Int32 Columns { get; set; }

        Int32 Rows { get; set; }

        Int32 Height { get; set; }

        Boolean IgnoresShadowing { get; set; }
    }
}
