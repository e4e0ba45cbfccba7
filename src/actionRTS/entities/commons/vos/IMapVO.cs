/*
 * A full map definition: the base map fields plus an allowed unit amount and lists of blockers,
 * buildings, decorations, rating objects and units.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.entities.commons.vos
{
	public interface IMapVO : IMapBaseVO
	{
		int AllowedUnitAmount { get; set; }
		List<IMapBlockerItemNodeVO> Blockers { get; }
		List<IMapBuildingItemNodeVO> Buildings { get; }
		List<IMapDecorationItemNodeVO> Decorations { get; }
		List<IMapRatingObjectItemNodeVO> RatingObjects { get; }
		List<IMapUnitItemNodeVO> Units { get; }
	}
}
