/*
 * Maps one quest precondition from balancing XML as a type string, an id and a value, all read
 * from attributes; it has the same shape as ObjectiveItemXmlNodeVO.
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
	/// Node vo implementing the PreconditionItemNodeVO for xml serialization.
	/// </summary>
	public class PreconditionItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IPreconditionItemNodeVO
	{
		[XmlAttribute("type")]
		public string Type { get; set; }
		[XmlAttribute("xmlId")]
		public int XmlId { get; set; }
		/// <summary>
		/// A long, so values past the int range still parse; an absent attribute means 0.
		/// </summary>
		[XmlAttribute("value")]
		public long Value { get; set; }
	}
}
