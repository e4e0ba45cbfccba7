/*
 * Maps a chest from balancing XML that pairs a PvP star amount attribute with a list of rewards
 * read from nested reward elements.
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
	/// Node vo implementing the PvpretentionchestItemNodeVO for xml serialization.
	/// </summary>
	public class PvpretentionchestItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IPvpretentionchestItemNodeVO
	{
		/// <summary>
		/// A missing amountPvpStars attribute leaves 0.
		/// </summary>
		[XmlAttribute("amountPvpStars")]
		public int AmountPvpStars { get; set; }

		/// <summary>
		/// Filled from reward children and empty when there are none; Rewards returns a fresh cast
		/// copy, so changes to it do not reach this list.
		/// </summary>
		[XmlElement("reward")]
		public List<RewardItemXmlNodeVO> _rewards = new List<RewardItemXmlNodeVO>();
		[XmlIgnore]
		public List<IRewardItemNodeVO> Rewards { get { return _rewards.Cast<IRewardItemNodeVO>().ToList(); } }
	}
}
