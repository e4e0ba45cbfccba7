/*
 * Carries the find-opponent result, with its waiting estimate and costs, plus the status that the
 * enemy-found mediator switches on.
 */
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.main.controller.utils;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network
{
	public class FindPvpOpponentConfirmSignal : Signal<FindPvpOpponentConfirmVo, CommandStatusEnum>
	{
	}
}
