/*
 * Strange signal whose listeners receive an EmptyConfirmVo payload and a CommandStatusEnum status
 * when it is dispatched, in that order.
 */
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.main.controller.utils;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.signals.network
{
    public class LeaveAllianceConfirmSignal : Signal<EmptyConfirmVo, CommandStatusEnum>
    {
    }
}
