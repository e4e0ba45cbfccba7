/*
 * A map item that also holds a defense slot's rotation and priority, plus the ids of its map
 * object and auto defense, all read from attributes.
 */
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.commons.vos;

namespace com.elroria.actionRTS.entities.xml.vos
{
    public class DefenseSlotItemXmlNodeVO : MapItemXmlNodeVO, IDefenseSlotItemNodeVO
    {
        [XmlAttribute("rot")] public int Rot { get; set; }
        [XmlAttribute("priority")] public int Priority { get; set; }
        [XmlAttribute("mapObjectXmlId")] public int MapObjectXmlId { get; set; }
        [XmlAttribute("autoDefenseXmlId")] public int AutoDefenseXmlId { get; set; }
    }
}
