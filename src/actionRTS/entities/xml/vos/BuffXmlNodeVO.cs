/*
 * Maps one buff element's attributes onto an item node that also implements IBuffNodeVO; the id
 * and name come from ItemXmlNodeVO.
 */
using System.Xml.Serialization;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.entities.xml.vos
{
    public class BuffXmlNodeVO : ItemXmlNodeVO, IBuffNodeVO
    {
        [XmlAttribute("calculationType")] public string CalculationType { get; set; }
        [XmlAttribute("buffScopeID")] public int BuffScopeID { get; set; }
        /// <summary>
        /// Filled from the xmlId attribute, not from one named propertyId.
        /// </summary>
        [XmlAttribute("xmlId")] public int PropertyID { get; set; }
        [XmlAttribute("propertyName")] public string PropertyName { get; set; }
        [XmlAttribute("value")] public float Value { get; set; }
        [XmlAttribute("scope")] public string Scope { get; set; }
    }
}
