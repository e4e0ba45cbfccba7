/*
 * StrangeIoC signal that passes a DeleteConsumableConfirmVO and then a CommandStatusEnum, in that
 * order.
 */
using com.elroria.actionRTS.contexts.main.controller.commands.network.vos;
using com.elroria.actionRTS.contexts.main.controller.utils;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals.server
{
    public class DeleteConsumableConfirmSignal : Signal<DeleteConsumableConfirmVO, CommandStatusEnum>
    {
    }
}
