/*
 * Describes one player level read from balancing XML. Attributes give the player id, the level
 * number, the XP needed, a PvP unlock flag and a unit cap. Three kinds of child elements, reward,
 * buff and cost, fill separate lists. Each list has an interface-typed property that returns a
 * cast copy for callers.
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
	/// Node vo implementing the PlayerlevelItemNodeVO for xml serialization.
	/// </summary>
	public class PlayerlevelItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IPlayerlevelItemNodeVO
	{
		public PlayerlevelItemXmlNodeVO()
		{
			// PvP stays locked unless the unlocksPvp attribute is present and true.
			UnlocksPvp = false;
		}

		[XmlAttribute("playerId")]
		public int PlayerId { get; set; }
		[XmlAttribute("level")]
		public int Level { get; set; }
		/// <summary>
		/// A long, so XP thresholds above the int range still parse.
		/// </summary>
		[XmlAttribute("requiredXp")]
		public long RequiredXp { get; set; }
		[XmlAttribute("unlocksPvp")]
		public bool UnlocksPvp { get; set; }
		[XmlAttribute("allowedUnitAmount")]
		public int AllowedUnitAmount { get; set; }

		/// <summary>
		/// The three lists are matched by element name, so reward, buff and cost children each land
		/// in their own list.
		/// </summary>
		[XmlElement("reward")]
		public List<RewardItemXmlNodeVO> _rewards = new List<RewardItemXmlNodeVO>();
		[XmlIgnore]
		public List<IRewardItemNodeVO> Rewards { get { return _rewards.Cast<IRewardItemNodeVO>().ToList(); } }

		[XmlElement("buff")]
		public List<BuffXmlNodeVO> _buffs = new List<BuffXmlNodeVO>();
		[XmlIgnore]
		public List<IBuffNodeVO> Buffs { get { return _buffs.Cast<IBuffNodeVO>().ToList(); } }

		[XmlElement("cost")]
		public List<CostXmlNodeVO> _costs = new List<CostXmlNodeVO>();
		/// <summary>
		/// Like Rewards and Buffs, this builds a new list on each read and does not write changes
		/// back.
		/// </summary>
		[XmlIgnore]
		public List<ICostNodeVO> Costs { get { return _costs.Cast<ICostNodeVO>().ToList(); } }
	}
}
