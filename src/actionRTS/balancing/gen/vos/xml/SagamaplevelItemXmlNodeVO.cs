/*
 * Describes a saga map level read from balancing XML. Attributes link it to a chapter and to a
 * required earlier level, limit the units allowed, and give its setting and numbering. Nested
 * difficulty elements fill a list of difficulty variants.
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
	/// Node vo implementing the SagamaplevelItemNodeVO for xml serialization.
	/// </summary>
	public class SagamaplevelItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, ISagamaplevelItemNodeVO
	{
		/// <summary>
		/// Holds ids only; a missing attribute leaves 0.
		/// </summary>
		[XmlAttribute("sagaMapChapterId")]
		public int SagaMapChapterId { get; set; }
		[XmlAttribute("type")]
		public string Type { get; set; }
		[XmlAttribute("requiredSagaMapLevelId")]
		public int RequiredSagaMapLevelId { get; set; }
		/// <summary>
		/// The string attributes have no constructor default, so each is null when absent.
		/// </summary>
		[XmlAttribute("allowedUnitType")]
		public string AllowedUnitType { get; set; }
		[XmlAttribute("allowedUnitAmount")]
		public int AllowedUnitAmount { get; set; }
		[XmlAttribute("settingName")]
		public string SettingName { get; set; }
		/// <summary>
		/// Level and sub-level numbers are separate ints, each 0 when absent.
		/// </summary>
		[XmlAttribute("levelNumber")]
		public int LevelNumber { get; set; }
		[XmlAttribute("subLevelNumber")]
		public int SubLevelNumber { get; set; }

		/// <summary>
		/// The child element is named difficulty, not sagamapleveldifficulty; each one becomes a
		/// SagamapleveldifficultyItemXmlNodeVO carrying its own rewards.
		/// </summary>
		[XmlElement("difficulty")]
		public List<SagamapleveldifficultyItemXmlNodeVO> _difficultys = new List<SagamapleveldifficultyItemXmlNodeVO>();
		/// <summary>
		/// Returns a new cast list on each read.
		/// </summary>
		[XmlIgnore]
		public List<ISagamapleveldifficultyItemNodeVO> Difficultys { get { return _difficultys.Cast<ISagamapleveldifficultyItemNodeVO>().ToList(); } }
	}
}
