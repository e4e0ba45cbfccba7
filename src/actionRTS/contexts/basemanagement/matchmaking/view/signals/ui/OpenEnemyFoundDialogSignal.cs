/*
 * Signal that both mediators dispatch with the opponent info to open the enemy-found dialog.
 */
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.ui
{
	public class OpenEnemyFoundDialogSignal : Signal<PvpOpponentInfoReceivedVO>
	{
	}
}
