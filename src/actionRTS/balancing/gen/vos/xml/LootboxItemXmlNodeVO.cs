using System.Xml.Serialization;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	/// <summary>
	/// Node vo implementing the LootboxItemNodeVO for xml serialization.
	/// </summary>
	public class LootboxItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, ILootboxItemNodeVO
	{
	}
}
