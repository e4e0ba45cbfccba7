/*
 * Carries the result of cancelling the opponent search: an empty VO plus the status, which the
 * enemy-found mediator checks for Success.
 */
using com.elroria.actionRTS.contexts.main.controller.utils;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network
{
	public class CancelFindPvpOpponentConfirmSignal : Signal<EmptyConfirmVo, CommandStatusEnum>
	{
	}
}
