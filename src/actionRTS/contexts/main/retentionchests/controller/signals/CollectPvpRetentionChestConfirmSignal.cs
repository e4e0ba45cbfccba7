/*
 * Reports the result of collecting the PvP retention chest: an empty payload plus a command status
 * that the PvP mediator switches on.
 */
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using com.elroria.actionRTS.contexts.main.controller.utils;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.retentionchests.controller.signals
{
	public class CollectPvpRetentionChestConfirmSignal : Signal<EmptyConfirmVo, CommandStatusEnum>
	{
	}
}
