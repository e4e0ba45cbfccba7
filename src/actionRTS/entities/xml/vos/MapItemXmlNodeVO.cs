/*
 * Base for map objects placed on the grid, reading the ids and a row and column position from
 * attributes.
 */
using System.Xml.Serialization;
using com.elroria.gameEntity.vos.balancing;
using com.elroria.gameEntity.vos.balancing.maps;

namespace com.elroria.actionRTS.entities.xml.vos
{
    public class MapItemXmlNodeVO : IMapNodeVO
    {
        [XmlAttribute("mapObjectId")] public int MapObjectId { get; set; }
        [XmlAttribute("xmlId")] public int XmlId { get; set; }
        [XmlAttribute("row")] public int Row { get; set; }
        [XmlAttribute("col")] public int Col { get; set; }

        /// <summary>
        /// MapObjectId 3, XmlId 12, row 4 and col 7 print "MapObjectId: 3, XmlId: 12, Row: 4, Col:
        /// 7".
        /// </summary>
        public override string ToString()
        {
            return "MapObjectId: " + MapObjectId + ", XmlId: " + XmlId + ", Row: " + Row + ", Col: " + Col;
        }
    }
}
