/*
 * Signal with no payload; dispatching it notifies its listeners without arguments.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.network
{
	public class FindPvpOpponentSignal : Signal
	{
	}
}
