/*
 * Signal the matchmaking dialog dispatches with the estimated wait to open the waiting dialog.
 */
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.ui.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.ui
{
	public class OpenLookingForOpponentDialogSignal : Signal<OpenLookingForOpponentDialogVO>
	{
	}
}
