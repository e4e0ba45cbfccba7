/*
 * Win result with the stars collected and the battle difficulty, both at defaults when created.
 */
using com.elroria.actionRTS.contexts.gameplay.enums;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals.vo
{
	public class WinInfoVO
	{
		public WinInfoVO ()
		{
		}

		public int StarsCollected{ get; set; }

		public BattleDifficulty Difficulty{ get; set; }
	}
}
