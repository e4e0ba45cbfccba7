/*
 * Describes a purchasable package read from balancing XML. Attributes give its type, shop flag,
 * priority and limits, and repeated cost and reward child elements fill two lists. The serializer
 * writes into the underscore fields, and callers read the interface-typed Costs and Rewards views
 * built from them.
 */
using System;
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
	/// Node vo implementing the PackageItemNodeVO for xml serialization.
	/// </summary>
	public class PackageItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IPackageItemNodeVO
	{
		public PackageItemXmlNodeVO()
		{
			// False is kept when the soldInShop attribute is missing, because the serializer only
			// overwrites properties whose attributes are present.
			SoldInShop = false;
		}

		[XmlAttribute("type")]
		public string Type { get; set; }
		[XmlAttribute("soldInShop")]
		public bool SoldInShop { get; set; }
		[XmlAttribute("priority")]
		public int Priority { get; set; }
		[XmlAttribute("maxPackageCount")]
		public int MaxPackageCount { get; set; }
		[XmlAttribute("minPlayerLevelId")]
		public int MinPlayerLevelId { get; set; }

		/// <summary>
		/// Each cost child element adds one entry, with no wrapper element; the initializer keeps
		/// the list non-null when there are none.
		/// </summary>
		[XmlElement("cost")]
		public List<CostXmlNodeVO> _costs = new List<CostXmlNodeVO>();
		/// <summary>
		/// Builds a new list on each read, so adding to or removing from the result does not change
		/// _costs.
		/// </summary>
		[XmlIgnore]
		public List<ICostNodeVO> Costs { get { return _costs.Cast<ICostNodeVO>().ToList(); } }

		[XmlElement("reward")]
		public List<RewardItemXmlNodeVO> _rewards = new List<RewardItemXmlNodeVO>();
		[XmlIgnore]
		public List<IRewardItemNodeVO> Rewards { get { return _rewards.Cast<IRewardItemNodeVO>().ToList(); } }
	}
}
