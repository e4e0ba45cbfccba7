using System.Xml.Serialization;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	/// <summary>
	/// Node vo implementing the UnaffectedBuildingItemNodeVO for xml serialization; xmlId names
	/// the building.
	/// </summary>
	public class UnaffectedBuildingItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IUnaffectedBuildingItemNodeVO
	{
		[XmlAttribute("xmlId")]
		public int XmlId { get; set; }
	}
}
