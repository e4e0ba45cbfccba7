/*
 * StrangeIoC signal that passes a StartBuildingConstructionConfirmVO followed by a
 * CommandStatusEnum, in that order.
 */
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals.server
{
    public class StartBuildingConstructionConfirmSignal : Signal<StartBuildingConstructionConfirmVO, CommandStatusEnum>
    {
    }
}
