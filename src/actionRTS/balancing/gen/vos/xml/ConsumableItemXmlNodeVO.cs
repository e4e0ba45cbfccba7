/*
 * Holds one consumable entry from balancing XML. allowedUnit child elements collect in
 * _allowedUnits and are exposed through AllowedUnits, while absent attributes stay at 0 or null
 * because the constructor sets nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	public class ConsumableItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IConsumableItemNodeVO
	{
		[XmlElement("allowedUnit")]
		public List <AllowedUnitItemXmlNodeVO> _allowedUnits = new List <AllowedUnitItemXmlNodeVO>();

		[XmlAttribute("slotType")]
		public string SlotType
		{ get; set; }

		[XmlAttribute("consumeType")]
		public string ConsumeType
		{ get; set; }

		[XmlAttribute("defaultStackSize")]
		public int DefaultStackSize
		{ get; set; }

		public ConsumableItemXmlNodeVO() : base()
		{
		}

		[XmlIgnore]
		public List<IAllowedUnitItemNodeVO> AllowedUnits
		{
			get
			{
				// Returns a fresh copy on each call, so adding to it does not change
				// _allowedUnits.
				return _allowedUnits.Cast <IAllowedUnitItemNodeVO>().ToList < IAllowedUnitItemNodeVO > ();
			}
		}
	}
}
