/*
 * Holds a level bracket read from balancing XML: a type string, a player level range and a
 * highscore visibility value, each taken from an attribute by the XML serializer.
 */
using System;
using System.Xml.Serialization;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	/// <summary>
	/// Node vo implementing the LevelbracketItemNodeVO for xml serialization.
	/// </summary>
	public class LevelbracketItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, ILevelbracketItemNodeVO
	{
		[XmlAttribute("type")]
		public string Type { get; set; }
		/// <summary>
		/// Both bounds are plain ints with no constructor default, so a missing minPlayerLevelId or
		/// maxPlayerLevelId attribute leaves 0.
		/// </summary>
		[XmlAttribute("minPlayerLevelId")]
		public int MinPlayerLevelId { get; set; }
		[XmlAttribute("maxPlayerLevelId")]
		public int MaxPlayerLevelId { get; set; }
		/// <summary>
		/// Stored as an int, not a bool, so the attribute must hold a number; a missing attribute
		/// means 0.
		/// </summary>
		[XmlAttribute("visibleInHighscore")]
		public int VisibleInHighscore { get; set; }
	}
}
