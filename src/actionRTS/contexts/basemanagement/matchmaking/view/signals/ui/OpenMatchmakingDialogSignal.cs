/*
 * Signal with no payload, dispatched after a successful cancel to reopen the matchmaking dialog.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.ui
{
	public class OpenMatchmakingDialogSignal : Signal
	{
	}
}
