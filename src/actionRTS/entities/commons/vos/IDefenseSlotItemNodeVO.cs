/*
 * A defense slot placed on a map node, with rotation, priority, and map object and auto-defense
 * XML ids.
 */
using com.elroria.gameEntity.vos.balancing.maps;

namespace com.elroria.actionRTS.entities.commons.vos
{
	public interface IDefenseSlotItemNodeVO : IMapNodeVO
	{
		int Rot { get; set; }
		int Priority { get; set; }
		int MapObjectXmlId { get; set; }
		int AutoDefenseXmlId { get; set; }
	}
}
