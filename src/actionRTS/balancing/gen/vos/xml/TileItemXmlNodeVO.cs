using System.Xml.Serialization;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	/// <summary>
	/// Node vo implementing the TileItemNodeVO for xml serialization. A missing row or col reads
	/// as 0.
	/// </summary>
	public class TileItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, ITileItemNodeVO
	{
		[XmlAttribute("row")]
		public int Row { get; set; }
		[XmlAttribute("col")]
		public int Col { get; set; }
	}
}
