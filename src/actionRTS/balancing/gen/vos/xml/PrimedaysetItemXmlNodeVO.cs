/*
 * Groups prime day offers read from balancing XML; each nested primeday element becomes a
 * PrimedayItemXmlNodeVO, exposed to callers as IPrimedayItemNodeVO.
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
	/// Node vo implementing the PrimedaysetItemNodeVO for xml serialization.
	/// </summary>
	public class PrimedaysetItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IPrimedaysetItemNodeVO
	{
		/// <summary>
		/// Children are named primeday, and each one gets that class's constructor defaults for any
		/// attribute it omits.
		/// </summary>
		[XmlElement("primeday")]
		public List<PrimedayItemXmlNodeVO> _primedays = new List<PrimedayItemXmlNodeVO>();
		/// <summary>
		/// Builds a new list on each read; edits to it are not kept.
		/// </summary>
		[XmlIgnore]
		public List<IPrimedayItemNodeVO> Primedays { get { return _primedays.Cast<IPrimedayItemNodeVO>().ToList(); } }
	}
}
