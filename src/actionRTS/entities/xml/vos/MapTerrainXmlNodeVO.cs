/*
 * Names the terrain asset for a map, together with its row and column offsets, all read from
 * attributes.
 */
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.commons.vos;

namespace com.elroria.actionRTS.entities.xml.vos
{
    public class MapTerrainXmlNodeVO : IMapTerrainNodeVO
    {
        [XmlAttribute("assetName")] public string AssetName { get; set; }
        [XmlAttribute("rowOffset")] public int RowOffset { get; set; }
        [XmlAttribute("columnOffset")] public int ColumnOffset { get; set; }
    }
}
