/*
 * Holds one focus tile of a spawn zone, read from the row and col attributes, with col exposed as
 * Column.
 */
using com.elroria.actionRTS.entities.commons.vos;
using System.Xml.Serialization;

namespace com.elroria.actionRTS.entities.xml.vos
{
    public class SpawnZoneFocusTileXmlNodeVO : ISpawnZoneFocusTileVO
    {
        [XmlAttribute("row")]
        public int Row { get; set; }
        [XmlAttribute("col")]
        public int Column { get; set; }
    }
}
