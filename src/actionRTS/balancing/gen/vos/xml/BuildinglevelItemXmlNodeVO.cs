/*
 * Holds one building level from balancing XML. XmlSerializer fills the attribute properties and
 * four child-element lists (reward, info, buff and cost), and the XmlIgnore properties expose each
 * list through its interface type. Attributes missing from the XML keep the constructor's values,
 * so BuildingTime is 0 and IsMaxLevel is false unless set. The other int properties fall back to 0
 * and AssetName to null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	public class BuildinglevelItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IBuildinglevelItemNodeVO, IAssetNameRefVO
	{
		/// <summary>
		/// Each of these lists starts empty, so a level with no elements of that name yields an
		/// empty list rather than null.
		/// </summary>
		[XmlElement("reward")]
		public List <RewardItemXmlNodeVO> _rewards = new List <RewardItemXmlNodeVO>();

		[XmlElement("info")]
		public List <InfoItemXmlNodeVO> _infos = new List <InfoItemXmlNodeVO>();

		[XmlElement("buff")]
		public List <BuffXmlNodeVO> _buffs = new List <BuffXmlNodeVO>();

		[XmlElement("cost")]
		public List <CostXmlNodeVO> _costs = new List <CostXmlNodeVO>();

		[XmlAttribute("assetName")]
		public string AssetName
		{ get; set; }

		[XmlAttribute("buildingId")]
		public int BuildingId
		{ get; set; }

		[XmlAttribute("level")]
		public int Level
		{ get; set; }

		[XmlAttribute("buildingTime")]
		public int BuildingTime
		{ get; set; }

		[XmlAttribute("requiredPlayerLevelId")]
		public int RequiredPlayerLevelId
		{ get; set; }

		[XmlAttribute("unlockUnitLevelId")]
		public int UnlockUnitLevelId
		{ get; set; }

		[XmlAttribute("isMaxLevel")]
		public bool IsMaxLevel
		{ get; set; }

		public BuildinglevelItemXmlNodeVO() : base()
		{
			BuildingTime = 0;
			IsMaxLevel = false;
		}

		[XmlIgnore]
		public List<IRewardItemNodeVO> Rewards
		{
			get
			{
				// Each getter copies into a new list on every call, so edits to the result leave
				// the backing field unchanged.
				return _rewards.Cast <IRewardItemNodeVO>().ToList < IRewardItemNodeVO > ();
			}
		}

		[XmlIgnore]
		public List<IInfoItemNodeVO> Infos
		{
			get
			{
				return _infos.Cast <IInfoItemNodeVO>().ToList < IInfoItemNodeVO > ();
			}
		}

		[XmlIgnore]
		public List<IBuffNodeVO> Buffs
		{
			get
			{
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
