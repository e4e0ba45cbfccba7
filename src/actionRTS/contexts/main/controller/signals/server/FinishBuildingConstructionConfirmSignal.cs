/*
 * StrangeIoC signal whose status comes first: a ServerCommandStatus, then the
 * FinishBuildingConstructionConfirmVO.
 */
using com.elroria.network.enums;
using com.elroria.actionRTS.contexts.main.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals.server
{
    public class FinishBuildingConstructionConfirmSignal : Signal<ServerCommandStatus, FinishBuildingConstructionConfirmVO>
    {
    }
}
