/*
 * Carries the converted PvP chest state and the command status; the PvP mediator initializes its
 * view only on Success.
 */
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.signals.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.retentionchests.controller.signals
{
	public class GetPvpRetentionChestConfirmSignal : Signal<GetPvpRetentionChestConfirmVO, CommandStatusEnum>
	{
	}
}
