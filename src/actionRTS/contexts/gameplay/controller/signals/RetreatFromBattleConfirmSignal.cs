/*
 * StrangeIoC signal whose single argument is a bool.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals
{
	public class RetreatFromBattleConfirmSignal : Signal<bool>
	{

		public RetreatFromBattleConfirmSignal()
		{
		}
	}
}
