/*
 * Root of the inventories document, whose root element must be named root. The inventory children
 * of its inventories element fill _inventories, which is exposed as a new IInventoryVO list on
 * each read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using com.elroria.gameEntity.vos.balancing.entities;

namespace com.elroria.actionRTS.entities.xml.vos
{
    [XmlRoot("root")]
    public class InventoriesXmlVO
    {
        [XmlArray("inventories"), XmlArrayItem("inventory")]
        public List<InventoryXmlVO> _inventories = new List<InventoryXmlVO>();

        [XmlIgnore]
        public List<IInventoryVO> Inventories
        {
            get { return _inventories.Cast<IInventoryVO>().ToList(); }
        }
    }
}
