/*
 * StrangeIoC signal with two arguments in a fixed order, an EmptyConfirmVo and then a
 * CommandStatusEnum; listeners must match that order.
 */
using strange.extensions.signal.impl;

using com.elroria.actionRTS.contexts.main.controller.utils;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
    public class ServerTimeConfirmSignal : Signal<EmptyConfirmVo, CommandStatusEnum>
    {
    }
}
