/*
 * A signal without arguments; the enemy-found mediator closes its dialog when it fires.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.logic
{
	public class StartPvpBattleConfirmSignal : Signal
	{
	}
}
