/*
 * Maps a player item from balancing XML whose only own content is a list of reward child elements,
 * exposed as IRewardItemNodeVO through Rewards.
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
	/// Node vo implementing the PlayerItemNodeVO for xml serialization.
	/// </summary>
	public class PlayerItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IPlayerItemNodeVO
	{
		/// <summary>
		/// Filled from repeated reward elements directly under the player node; the list is empty,
		/// not null, when none appear.
		/// </summary>
		[XmlElement("reward")]
		public List<RewardItemXmlNodeVO> _rewards = new List<RewardItemXmlNodeVO>();
		/// <summary>
		/// Returns a fresh copy on each call; changes to it are not written back.
		/// </summary>
		[XmlIgnore]
		public List<IRewardItemNodeVO> Rewards { get { return _rewards.Cast<IRewardItemNodeVO>().ToList(); } }
	}
}
