/*
 * A blocking object on a map node, with a rotation and a height.
 */
using com.elroria.gameEntity.vos.balancing.maps;

namespace com.elroria.actionRTS.entities.commons.vos
{
	public interface IMapBlockerItemNodeVO : IMapNodeVO
	{
		int Rot { get; set; }
		int Height { get; set; }
	}
}
