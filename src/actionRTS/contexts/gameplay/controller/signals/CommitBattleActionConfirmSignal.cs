/*
 * StrangeIoC signal that delivers a single CommitBattleActionConfirmVO to each listener when it is
 * dispatched.
 */
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals
{
	public class CommitBattleActionConfirmSignal : Signal<CommitBattleActionConfirmVO>
	{
		public CommitBattleActionConfirmSignal()
		{}
	}
}
