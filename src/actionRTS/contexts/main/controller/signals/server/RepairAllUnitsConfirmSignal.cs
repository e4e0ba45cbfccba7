/*
 * StrangeIoC signal that puts the ServerCommandStatus before the RepairAllUnitsConfirmVO argument.
 */
using com.elroria.network.enums;
using com.elroria.actionRTS.contexts.main.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals.server
{
    public class RepairAllUnitsConfirmSignal : Signal<ServerCommandStatus, RepairAllUnitsConfirmVO>
    {
    }
}
