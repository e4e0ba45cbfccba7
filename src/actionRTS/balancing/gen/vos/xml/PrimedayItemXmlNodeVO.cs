/*
 * Describes a prime day offer read from balancing XML. Attributes give player level bounds,
 * lifetime and 90-day value ranges, prices and a buy count, and nested reward elements fill a
 * reward list. The constructor sets the fallbacks the serializer keeps for any attribute left out.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	/// <summary>
	/// Node vo implementing the PrimedayItemNodeVO for xml serialization.
	/// </summary>
	public class PrimedayItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IPrimedayItemNodeVO
	{
		public PrimedayItemXmlNodeVO()
		{
			// Lower bounds fall back to 0 when minLifeTimeValue or min90DayValue is omitted.
			MinLifeTimeValue = 0;
			// Upper bounds fall back to -1 rather than 0, so an omitted max can be told apart from
			// an explicit 0. For example, a node with no maxLifeTimeValue attribute reads back as
			// -1.
			MaxLifeTimeValue = -1;
			Min90DayValue = 0;
			Max90DayValue = -1;
			// countBuyable also falls back to -1 when the attribute is absent.
			CountBuyable = -1;
		}

		/// <summary>
		/// PrimeDayId and the other int attributes without a constructor assignment read 0 when
		/// missing.
		/// </summary>
		[XmlAttribute("primeDayId")]
		public int PrimeDayId { get; set; }
		[XmlAttribute("minPlayerLevelId")]
		public int MinPlayerLevelId { get; set; }
		[XmlAttribute("maxPlayerLevelId")]
		public int MaxPlayerLevelId { get; set; }
		[XmlAttribute("minLifeTimeValue")]
		public int MinLifeTimeValue { get; set; }
		[XmlAttribute("maxLifeTimeValue")]
		public int MaxLifeTimeValue { get; set; }
		[XmlAttribute("min90DayValue")]
		public int Min90DayValue { get; set; }
		[XmlAttribute("max90DayValue")]
		public int Max90DayValue { get; set; }
		[XmlAttribute("hardCurrencyToBuy")]
		public int HardCurrencyToBuy { get; set; }
		[XmlAttribute("realCurrencyValue")]
		public int RealCurrencyValue { get; set; }
		[XmlAttribute("hardCurrencyValue")]
		public int HardCurrencyValue { get; set; }
		[XmlAttribute("countBuyable")]
		public int CountBuyable { get; set; }
		[XmlAttribute("shownPercentBonus")]
		public int ShownPercentBonus { get; set; }

		/// <summary>
		/// Filled from reward children; Rewards returns a new cast list each time.
		/// </summary>
		[XmlElement("reward")]
		public List<RewardItemXmlNodeVO> _rewards = new List<RewardItemXmlNodeVO>();
		[XmlIgnore]
		public List<IRewardItemNodeVO> Rewards { get { return _rewards.Cast<IRewardItemNodeVO>().ToList(); } }
	}
}
