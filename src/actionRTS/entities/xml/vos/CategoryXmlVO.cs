/*
 * Holds one category or property element's attributes as an ICategoryVO; attributes missing from
 * the XML leave ints at 0 and strings null.
 */
using System.Xml.Serialization;
using com.elroria.gameEntity.vos.balancing.entities;
using UnityEngine;

namespace com.elroria.actionRTS.entities.xml.vos
{
    public class CategoryXmlVO : ICategoryVO
    {
        /// <summary>
        /// ItemId is filled from the propertyId attribute.
        /// </summary>
        [XmlAttribute("propertyId")] public int ItemId { get; set; }
        [XmlAttribute("propertyName")] public string PropertyName { get; set; }
        [XmlAttribute("limits")] public string Limits { get; set; }
        [XmlAttribute("maxLimitFromPropertyId")] public int MaxLimitFromPropertyID { get; set; }
        [XmlAttribute("maxLimitFromPropertyName")] public string MaxLimitFromPropertyName { get; set; }
    }
}
