/*
 * Carries the received opponent info, with the battle id, rewards and enemy player info, as its
 * single argument.
 */
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network
{
	public class PvpOpponentInfoReceivedSignal : Signal<PvpOpponentInfoReceivedVO> {}
}
