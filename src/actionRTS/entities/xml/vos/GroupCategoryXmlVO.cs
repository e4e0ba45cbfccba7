/*
 * A named group of categories. Each property child element becomes one CategoryXmlVO in
 * _properties, and Categories returns them as a fresh ICategoryVO list on every call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using com.elroria.gameEntity.vos.balancing.entities;
using UnityEngine;

namespace com.elroria.actionRTS.entities.xml.vos
{
    public class GroupCategoryXmlVO : IGroupCategoryVO
    {
        [XmlAttribute("idMaskId")] public int IdMaskID { get; set; }
        [XmlElement("property")] public List<CategoryXmlVO> _properties = new List<CategoryXmlVO>();
        /// <summary>
        /// Read from maxLimitFromPropertyID with a capital ID, unlike the maxLimitFromPropertyId
        /// spelling on CategoryXmlVO; XML attribute names are case-sensitive.
        /// </summary>
        [XmlAttribute("maxLimitFromPropertyID")] public int MaxLimitFromPropertyID { get; set; }
        [XmlAttribute("maxLimitFromPropertyName")] public string MaxLimitFromPropertyName { get; set; }
        [XmlAttribute("name")] public string Name { get; set; }
        [XmlAttribute("limits")] public string Limits { get; set; }

        [XmlIgnore]
        public List<ICategoryVO> Categories
        {
            get { return _properties.Cast<ICategoryVO>().ToList(); }
        }
    }
}
