/*
 * Reads four int attributes of a spawn zone node: rows, columns, row and col. Any missing
 * attribute leaves its property at 0.
 */
using com.elroria.actionRTS.entities.commons.vos;
using System.Xml.Serialization;

namespace com.elroria.actionRTS.entities.xml.vos
{
    public class SpawnZoneTileXmlNodeVO : ISpawnZoneTileVO
    {
        [XmlAttribute("rows")]
        public int Rows { get; set; }
        [XmlAttribute("columns")]
        public int Columns { get; set; }
        [XmlAttribute("row")]
        public int Row { get; set; }
        [XmlAttribute("col")]
        public int Col { get; set; }
    }
}
