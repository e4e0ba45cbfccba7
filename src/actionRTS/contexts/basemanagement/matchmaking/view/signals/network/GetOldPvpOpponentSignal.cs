/*
 * Signal with no payload, dispatched when Find enemy is pressed; its confirmation picks the next
 * dialog.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.network
{
	public class GetOldPvpOpponentSignal : Signal
	{
	}
}
