/*
 * Maps a base slot from balancing XML. Attributes give its type, default building level, required
 * player level and locked flag, and repeated cost elements fill a list read through Costs as
 * ICostNodeVO.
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
	/// Node vo implementing the PlayerbaseslotItemNodeVO for xml serialization.
	/// </summary>
	public class PlayerbaseslotItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IPlayerbaseslotItemNodeVO
	{
		public PlayerbaseslotItemXmlNodeVO()
		{
			// Unlocked is the fallback when the isLocked attribute is absent from the XML.
			IsLocked = false;
		}

		[XmlAttribute("type")]
		public string Type { get; set; }
		/// <summary>
		/// Neither id has a constructor default, so a missing attribute leaves 0.
		/// </summary>
		[XmlAttribute("defaultBuildingLevelId")]
		public int DefaultBuildingLevelId { get; set; }
		[XmlAttribute("requiredPlayerLevelId")]
		public int RequiredPlayerLevelId { get; set; }
		[XmlAttribute("isLocked")]
		public bool IsLocked { get; set; }

		/// <summary>
		/// Each cost child element adds one entry; the list is empty, not null, when there are
		/// none.
		/// </summary>
		[XmlElement("cost")]
		public List<CostXmlNodeVO> _costs = new List<CostXmlNodeVO>();
		/// <summary>
		/// Returns a new list on each read; edits to the result leave _costs unchanged.
		/// </summary>
		[XmlIgnore]
		public List<ICostNodeVO> Costs { get { return _costs.Cast<ICostNodeVO>().ToList(); } }
	}
}
