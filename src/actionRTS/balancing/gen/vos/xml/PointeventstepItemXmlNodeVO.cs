/*
 * Describes one step of a point event read from balancing XML: a type, the points needed, a top-X
 * value, and a list of rewards built from nested reward elements.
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
	/// Node vo implementing the PointeventstepItemNodeVO for xml serialization.
	/// </summary>
	public class PointeventstepItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IPointeventstepItemNodeVO
	{
		[XmlAttribute("type")]
		public string Type { get; set; }
		/// <summary>
		/// A long, so point totals beyond the int range still parse.
		/// </summary>
		[XmlAttribute("requiredPoints")]
		public long RequiredPoints { get; set; }
		/// <summary>
		/// A missing topXValue attribute leaves 0.
		/// </summary>
		[XmlAttribute("topXValue")]
		public int TopXValue { get; set; }

		/// <summary>
		/// Each reward child becomes a RewardItemXmlNodeVO, which takes that class's constructor
		/// defaults for any attributes it omits; Rewards returns a cast copy.
		/// </summary>
		[XmlElement("reward")]
		public List<RewardItemXmlNodeVO> _rewards = new List<RewardItemXmlNodeVO>();
		[XmlIgnore]
		public List<IRewardItemNodeVO> Rewards { get { return _rewards.Cast<IRewardItemNodeVO>().ToList(); } }
	}
}
