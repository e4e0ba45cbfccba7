/*
 * Lose-result object with no members, so an instance carries no data.
 */
using com.elroria.actionRTS.contexts.gameplay.enums;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals.vo
{
	public class LoseInfoVO
	{
	}
}
