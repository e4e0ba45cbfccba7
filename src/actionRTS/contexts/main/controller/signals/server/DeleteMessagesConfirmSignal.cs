/*
 * StrangeIoC signal that passes a DeleteMessagesConfirmVO and then a CommandStatusEnum status.
 */
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals.server
{
    public class DeleteMessagesConfirmSignal : Signal<DeleteMessagesConfirmVO, CommandStatusEnum>
    {
    }
}
