/*
 * Holds a single MessageId for a battle replay start confirmation.
 */
using com.elroria.actionRTS.contexts.main.controller.utils;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network.vos
{
	public class StartBattleReplayConfirmVO
	{
		public int MessageId
		{
			get;
			set;
		}
	}
}
