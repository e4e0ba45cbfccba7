/*
 * Describes one difficulty variant of a saga map level: a map id and a difficulty type from
 * attributes, plus rewards from nested reward elements.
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
	/// Node vo implementing the SagamapleveldifficultyItemNodeVO for xml serialization.
	/// </summary>
	public class SagamapleveldifficultyItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, ISagamapleveldifficultyItemNodeVO
	{
		public SagamapleveldifficultyItemXmlNodeVO()
		{
			// A difficulty element without a type attribute reads as normal.
			Type = "normal";
		}

		/// <summary>
		/// A missing mapId attribute leaves 0.
		/// </summary>
		[XmlAttribute("mapId")]
		public int MapId { get; set; }
		[XmlAttribute("type")]
		public string Type { get; set; }

		/// <summary>
		/// Filled from reward children and empty when there are none; Rewards gives a cast copy
		/// that does not write back.
		/// </summary>
		[XmlElement("reward")]
		public List<RewardItemXmlNodeVO> _rewards = new List<RewardItemXmlNodeVO>();
		[XmlIgnore]
		public List<IRewardItemNodeVO> Rewards { get { return _rewards.Cast<IRewardItemNodeVO>().ToList(); } }
	}
}
