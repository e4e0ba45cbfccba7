/*
 * Maps a point event condition from balancing XML: a type string, a target id, an amount per event
 * point and a random weight, each read from an attribute.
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
	/// Node vo implementing the PointeventconditionItemNodeVO for xml serialization.
	/// </summary>
	public class PointeventconditionItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IPointeventconditionItemNodeVO
	{
		[XmlAttribute("type")]
		public string Type { get; set; }
		[XmlAttribute("targetId")]
		public int TargetId { get; set; }
		/// <summary>
		/// An int; a missing amountPerEventPoint attribute leaves 0.
		/// </summary>
		[XmlAttribute("amountPerEventPoint")]
		public int AmountPerEventPoint { get; set; }
		/// <summary>
		/// This weight has no constructor default, so it reads 0 when the randomWeight attribute is
		/// missing.
		/// </summary>
		[XmlAttribute("randomWeight")]
		public int RandomWeight { get; set; }
	}
}
