using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	/// <summary>
	/// Node vo implementing the UnitlevelItemNodeVO for xml serialization. Buffs, costs and
	/// rewards are repeated child elements kept in document order.
	/// </summary>
	public class UnitlevelItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IUnitlevelItemNodeVO, IAssetNameRefVO
	{
		[XmlElement("buff")]
		public List<BuffXmlNodeVO> _buffs = new List<BuffXmlNodeVO>();

		[XmlElement("cost")]
		public List<CostXmlNodeVO> _costs = new List<CostXmlNodeVO>();

		[XmlElement("reward")]
		public List<RewardItemXmlNodeVO> _rewards = new List<RewardItemXmlNodeVO>();

		[XmlAttribute("assetName")]
		public string AssetName { get; set; }
		[XmlAttribute("unitId")]
		public int UnitId { get; set; }
		[XmlAttribute("level")]
		public int Level { get; set; }
		/// <summary>
		/// The experience at which this level is reached.
		/// </summary>
		[XmlAttribute("requiredXp")]
		public long RequiredXp { get; set; }
		[XmlAttribute("repairTime")]
		public int RepairTime { get; set; }

		/// <summary>
		/// Each getter returns a new list, so edits to the result do not reach the level.
		/// </summary>
		[XmlIgnore]
		public List<IBuffNodeVO> Buffs { get { return _buffs.Cast<IBuffNodeVO>().ToList(); } }
		[XmlIgnore]
		public List<ICostNodeVO> Costs { get { return _costs.Cast<ICostNodeVO>().ToList(); } }
		[XmlIgnore]
		public List<IRewardItemNodeVO> Rewards { get { return _rewards.Cast<IRewardItemNodeVO>().ToList(); } }
	}
}
