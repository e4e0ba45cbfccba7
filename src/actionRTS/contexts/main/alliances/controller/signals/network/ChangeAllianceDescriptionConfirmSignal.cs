/*
 * Strange signal that hands each listener a ChangeAllianceDescriptionConfirmVO payload together
 * with a CommandStatusEnum status.
 */
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.main.controller.utils;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.signals.network
{
    public class ChangeAllianceDescriptionConfirmSignal : Signal<ChangeAllianceDescriptionConfirmVO, CommandStatusEnum>
    {
    }
}
