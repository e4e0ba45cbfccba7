/*
 * A decoration placed on the map grid; it adds only an integer rot attribute to the inherited map
 * item data.
 */
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.actionRTS.entities.xml.vos;

namespace com.elroria.actionRTS.entities.xml.vos
{
    public class MapDecorationItemXmlNodeVO : MapItemXmlNodeVO, IMapDecorationItemNodeVO
    {
        [XmlAttribute("rot")] public int Rot { get; set; }
    }
}
