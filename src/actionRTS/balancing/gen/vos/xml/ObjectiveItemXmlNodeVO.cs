/*
 * Describes one quest objective read from balancing XML as a type string, an id and a target
 * value, each filled from an attribute by the XML serializer.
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
	/// Node vo implementing the ObjectiveItemNodeVO for xml serialization.
	/// </summary>
	public class ObjectiveItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IObjectiveItemNodeVO
	{
		[XmlAttribute("type")]
		public string Type { get; set; }
		[XmlAttribute("xmlId")]
		public int XmlId { get; set; }
		/// <summary>
		/// A long, so values beyond the int range still parse; an absent value attribute leaves 0.
		/// </summary>
		[XmlAttribute("value")]
		public long Value { get; set; }
	}
}
