/*
 * One star entry, holding a list of conditions.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.entities.commons.vos
{
	public interface IStarNodeVO
	{
		List<IConditionNodeVO> Conditions { get; }
	}
}
