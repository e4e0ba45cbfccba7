/*
 * Holds one condition element from a map's win or lose list; any attribute missing from the XML
 * stays 0 or null.
 */
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.commons.vos;

namespace com.elroria.actionRTS.entities.xml.vos
{
    public class ConditionXmlNodeVO : IConditionNodeVO
    {
        [XmlAttribute("name")] public string Name { get; set; }
        [XmlAttribute("xmlId")] public int XmlId { get; set; }
        [XmlAttribute("count")] public int Count { get; set; }
        [XmlAttribute("mapObjectId")] public int MapObjectId { get; set; }
    }
}
