/*
 * Maps a right from balancing XML as an id and a rank value, both read from int attributes.
 */
using System.Xml.Serialization;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	/// <summary>
	/// Node vo implementing the RightItemNodeVO for xml serialization.
	/// </summary>
	public class RightItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IRightItemNodeVO
	{
		[XmlAttribute("xmlId")]
		public int XmlId { get; set; }
		/// <summary>
		/// A missing applicableBelowRank attribute leaves 0, because there is no constructor
		/// default.
		/// </summary>
		[XmlAttribute("applicableBelowRank")]
		public int ApplicableBelowRank { get; set; }
	}
}
