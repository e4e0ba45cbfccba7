/*
 * Signal with no payload, dispatched by the waiting dialog to ask for the opponent search to be
 * cancelled.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.network
{
	public class CancelFindPvpOpponentSignal : Signal
	{
	}
}
