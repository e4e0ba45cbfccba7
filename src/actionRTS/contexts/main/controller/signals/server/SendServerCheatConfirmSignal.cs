/*
 * StrangeIoC signal that carries only a ServerCommandStatus to its listeners.
 */
using com.elroria.network.enums;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals.server
{
    public class SendServerCheatConfirmSignal : Signal<ServerCommandStatus>
    {
    }
}
