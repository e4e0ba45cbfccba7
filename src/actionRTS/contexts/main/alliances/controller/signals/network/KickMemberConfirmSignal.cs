/*
 * Strange signal whose listeners receive an EmptyConfirmVo and a CommandStatusEnum status on
 * dispatch.
 */
using com.elroria.actionRTS.contexts.main.controller.utils;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.signals.network
{
    public class KickMemberConfirmSignal : Signal<EmptyConfirmVo, CommandStatusEnum>
    {
    }
}
