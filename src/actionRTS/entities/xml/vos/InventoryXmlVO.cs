/*
 * One inventory with an id and a name, holding category and groupCategory child elements directly,
 * with no wrapper element. Both lists start empty and stay empty when there are no such children.
 * Each getter casts its list into a new interface list, so changes must be made on the underscore
 * fields.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using com.elroria.gameEntity.vos.balancing.entities;

namespace com.elroria.actionRTS.entities.xml.vos
{
    public class InventoryXmlVO : IInventoryVO
    {
        [XmlAttribute("id")] public int InventoryId { get; set; }
        [XmlAttribute("name")] public string Name { get; set; }

        [XmlElement("category")] public List<CategoryXmlVO> _categories = new List<CategoryXmlVO>();
        [XmlElement("groupCategory")] public List<GroupCategoryXmlVO> _groupCategories = new List<GroupCategoryXmlVO>();

        [XmlIgnore]
        public List<ICategoryVO> Categories
        {
            get { return _categories.Cast<ICategoryVO>().ToList(); }
        }

        [XmlIgnore]
        public List<IGroupCategoryVO> GroupCategories
        {
            get { return _groupCategories.Cast<IGroupCategoryVO>().ToList(); }
        }
    }
}
