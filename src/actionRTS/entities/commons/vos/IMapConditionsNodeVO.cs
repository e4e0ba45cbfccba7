/*
 * Groups a map's win conditions, lose conditions and star entries.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.entities.commons.vos
{
	public interface IMapConditionsNodeVO
	{
		List<IConditionNodeVO> Wins { get; }
		List<IConditionNodeVO> Loses { get; }
		List<IStarNodeVO> Stars { get; }
	}
}
