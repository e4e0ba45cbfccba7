/*
 * A map item placed on the grid with a rotation and a height, both integer attributes that default
 * to 0 when missing.
 */
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.actionRTS.entities.xml.vos;

namespace com.elroria.actionRTS.entities.xml.vos
{
    public class MapBlockerItemXmlNodeVO : MapItemXmlNodeVO, IMapBlockerItemNodeVO
    {
        [XmlAttribute("rot")] public int Rot { get; set; }
        [XmlAttribute("height")] public int Height { get; set; }
    }
}
