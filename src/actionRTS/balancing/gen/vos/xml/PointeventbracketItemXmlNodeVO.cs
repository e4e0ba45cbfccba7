/*
 * Groups the steps of a point event for one level bracket. Two attributes link it by id to a level
 * bracket and an event, and nested pointeventstep elements fill a step list.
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
	/// Node vo implementing the PointeventbracketItemNodeVO for xml serialization.
	/// </summary>
	public class PointeventbracketItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IPointeventbracketItemNodeVO
	{
		/// <summary>
		/// Plain int ids; a missing attribute leaves 0.
		/// </summary>
		[XmlAttribute("levelBracketId")]
		public int LevelBracketId { get; set; }
		[XmlAttribute("eventId")]
		public int EventId { get; set; }

		/// <summary>
		/// Each pointeventstep child becomes a PointeventstepItemXmlNodeVO, which carries its own
		/// rewards, so steps nest two levels deep.
		/// </summary>
		[XmlElement("pointeventstep")]
		public List<PointeventstepItemXmlNodeVO> _pointeventsteps = new List<PointeventstepItemXmlNodeVO>();
		/// <summary>
		/// Returns a copied list; changes to it are not kept.
		/// </summary>
		[XmlIgnore]
		public List<IPointeventstepItemNodeVO> Pointeventsteps { get { return _pointeventsteps.Cast<IPointeventstepItemNodeVO>().ToList(); } }
	}
}
