/*
 * Holds one event entry read from XML: a type string plus minimum and maximum player level ids.
 * Absent ids read as 0 and an absent type as null.
 */
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	public class EventItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IEventItemNodeVO
	{
		[XmlAttribute("type")]
		public string Type
		{ get; set; }

		[XmlAttribute("minPlayerLevelId")]
		public int MinPlayerLevelId
		{ get; set; }

		[XmlAttribute("maxPlayerLevelId")]
		public int MaxPlayerLevelId
		{ get; set; }

		public EventItemXmlNodeVO() : base()
		{
		}
	}
}
