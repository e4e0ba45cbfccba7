/*
 * Strange signal whose listeners receive an EmptyConfirmVo and a CommandStatusEnum status when it
 * is dispatched.
 */
using com.elroria.actionRTS.contexts.main.controller.utils;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.signals.network
{
    public class ChangeMemberRankConfirmSignal : Signal<EmptyConfirmVo, CommandStatusEnum>
    {
    }
}
