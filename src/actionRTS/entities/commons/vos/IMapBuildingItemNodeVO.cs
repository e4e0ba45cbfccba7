/*
 * A building on a map node; it adds only a rotation.
 */
using com.elroria.gameEntity.vos.balancing.maps;

namespace com.elroria.actionRTS.entities.commons.vos
{
	public interface IMapBuildingItemNodeVO : IMapNodeVO
	{
		int Rot { get; set; }
	}
}
