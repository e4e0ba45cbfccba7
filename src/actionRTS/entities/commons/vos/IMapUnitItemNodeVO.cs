using com.elroria.gameEntity.vos.balancing.maps;

namespace com.elroria.actionRTS.entities.commons.vos
{
	/// <summary>
	/// A unit placed on a map; only the position and ids of IMapNodeVO.
	/// </summary>
	public interface IMapUnitItemNodeVO : IMapNodeVO
	{
	}
}
