/*
 * Describes a quest read from balancing XML. Attributes give its type, its hidden, looping and
 * recommendation flags, and its priority. Precondition, objective and reward child elements fill
 * three lists. Callers use the interface-typed properties, each of which returns a cast copy of
 * the matching list.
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
	/// Node vo implementing the QuestItemNodeVO for xml serialization.
	/// </summary>
	public class QuestItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IQuestItemNodeVO
	{
		public QuestItemXmlNodeVO()
		{
			// Hidden and looping stay off unless their attributes say otherwise.
			IsHidden = false;
			IsLooping = false;
			// Unlike the other flags, recommendation defaults to true, so a quest node without
			// canBeRecommended counts as recommendable.
			CanBeRecommended = true;
		}

		[XmlAttribute("questType")]
		public string QuestType { get; set; }
		[XmlAttribute("isHidden")]
		public bool IsHidden { get; set; }
		[XmlAttribute("isLooping")]
		public bool IsLooping { get; set; }
		[XmlAttribute("canBeRecommended")]
		public bool CanBeRecommended { get; set; }
		/// <summary>
		/// Priority has no constructor default and reads 0 when the attribute is missing.
		/// </summary>
		[XmlAttribute("priority")]
		public int Priority { get; set; }

		/// <summary>
		/// Each precondition child becomes a PreconditionItemXmlNodeVO; the list is empty, not
		/// null, when there are none.
		/// </summary>
		[XmlElement("precondition")]
		public List<PreconditionItemXmlNodeVO> _preconditions = new List<PreconditionItemXmlNodeVO>();
		[XmlIgnore]
		public List<IPreconditionItemNodeVO> Preconditions { get { return _preconditions.Cast<IPreconditionItemNodeVO>().ToList(); } }

		/// <summary>
		/// Objective and precondition nodes have the same attributes, so only the element name
		/// decides which list an entry lands in.
		/// </summary>
		[XmlElement("objective")]
		public List<ObjectiveItemXmlNodeVO> _objectives = new List<ObjectiveItemXmlNodeVO>();
		[XmlIgnore]
		public List<IObjectiveItemNodeVO> Objectives { get { return _objectives.Cast<IObjectiveItemNodeVO>().ToList(); } }

		/// <summary>
		/// Each reward child takes the RewardItemXmlNodeVO constructor defaults for any attributes
		/// it omits.
		/// </summary>
		[XmlElement("reward")]
		public List<RewardItemXmlNodeVO> _rewards = new List<RewardItemXmlNodeVO>();
		[XmlIgnore]
		public List<IRewardItemNodeVO> Rewards { get { return _rewards.Cast<IRewardItemNodeVO>().ToList(); } }
	}
}
