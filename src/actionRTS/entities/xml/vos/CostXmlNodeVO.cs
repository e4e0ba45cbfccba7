/*
 * Holds one cost entry read from attributes; value is parsed as a long, so amounts beyond the int
 * range still load.
 */
using System.Xml.Serialization;
using com.elroria.gameEntity.vos.balancing.cost;

namespace com.elroria.actionRTS.entities.xml.vos
{
    public class CostXmlNodeVO : ICostNodeVO
    {
        [XmlAttribute("xmlId")] public int ResourceId { get; set; }
        [XmlAttribute("type")] public string Type { get; set; }
        [XmlAttribute("value")] public long Amount { get; set; }
    }
}
