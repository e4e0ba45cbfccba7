/*
 * A decoration on a map node; it adds only a rotation.
 */
using com.elroria.gameEntity.vos.balancing.maps;

namespace com.elroria.actionRTS.entities.commons.vos
{
	public interface IMapDecorationItemNodeVO : IMapNodeVO
	{
		int Rot { get; set; }
	}
}
