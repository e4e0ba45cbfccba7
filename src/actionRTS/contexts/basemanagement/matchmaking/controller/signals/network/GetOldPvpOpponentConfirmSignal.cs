/*
 * Pairs a GetOldPvpOpponentConfirmVO, which holds a waiting estimate and opponent info, with the
 * request's status.
 */
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.main.controller.utils;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network
{
	public class GetOldPvpOpponentConfirmSignal : Signal<GetOldPvpOpponentConfirmVO, CommandStatusEnum> { }
}
