/*
 * Holds one consumable level from balancing XML: the consumableId and level attributes plus
 * repeated buff and cost children, with each list exposed through an interface-typed copy. The
 * constructor sets no defaults, so absent attributes read as 0.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	public class ConsumablelevelItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IConsumablelevelItemNodeVO
	{
		[XmlElement("buff")]
		public List <BuffXmlNodeVO> _buffs = new List <BuffXmlNodeVO>();

		[XmlElement("cost")]
		public List <CostXmlNodeVO> _costs = new List <CostXmlNodeVO>();

		[XmlAttribute("consumableId")]
		public int ConsumableId
		{ get; set; }

		[XmlAttribute("level")]
		public int Level
		{ get; set; }

		public ConsumablelevelItemXmlNodeVO() : base()
		{
		}

		[XmlIgnore]
		public List<IBuffNodeVO> Buffs
		{
			get
			{
				// Builds a new list on each call, so only changes made to _buffs or _costs
				// themselves alter what was loaded.
				return _buffs.Cast <IBuffNodeVO>().ToList < IBuffNodeVO > ();
			}
		}

		[XmlIgnore]
		public List<ICostNodeVO> Costs
		{
			get
			{
				return _costs.Cast <ICostNodeVO>().ToList < ICostNodeVO > ();
			}
		}
	}
}
