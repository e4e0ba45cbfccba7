/*
 * Describes a property item for XmlSerializer. Flags and numbers come from attributes, each
 * `<buff>` child element becomes an entry in _buffs, and Buffs exposes them as interface-typed
 * items.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace com.elroria.actionRTS.entities.xml.vos
{
    public class PropertyItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IPropertyItemNodeVO
    {
        [XmlAttribute("buffable")]
        public bool Buffable { get; set; }
        /// <summary>
        /// XmlElement without a wrapper means the `&lt;buff&gt;` nodes sit directly under the
        /// property node.
        /// </summary>
        [XmlElement("buff")]
        public List<BuffXmlNodeVO> _buffs = new List<BuffXmlNodeVO>();
        [XmlAttribute("constant")]
        public bool Constant { get; set; }
        [XmlAttribute("defaultValue")]
        public double DefaultValue { get; set; }
        [XmlAttribute("intervalPropertyId")]
        public int IntervalPropertyID { get; set; }
        [XmlAttribute("hardCurrencyExchangeRate")]
        public float HardCurrencyExchangeRate { get; set; }
        [XmlAttribute("visibilityList")]
        public string VisibilityList { get; set; }
        [XmlAttribute("formula")]
        public string Formula { get; set; }

        /// <summary>
        /// Returns a new list on each call, while the buff objects themselves are shared with
        /// _buffs.
        /// </summary>
        [XmlIgnore]
        public List<IBuffNodeVO> Buffs { get { return _buffs.Cast<IBuffNodeVO>().ToList(); } }

        /// <summary>
        /// Debug text built from the base item text plus this node's attributes; Formula is not
        /// included.
        /// </summary>
        public override string ToString()
        {
            return base.ToString() + ", Buffable: " + Buffable + ", Buffs: " + _buffs + ", Constant: " + Constant + ", DefaultValue: " + DefaultValue + ", IntervalPropertyId: " + IntervalPropertyID + ", HardCurrencyExchangeRate: " + HardCurrencyExchangeRate + ", VisibilityList: " + VisibilityList;
        }
    }
}
