/*
 * Strange signal that hands listeners a FoundAllianceConfirmVO payload plus a CommandStatusEnum
 * status on dispatch.
 */
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.main.controller.utils;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.signals.network
{
    public class FoundAllianceConfirmSignal : Signal<FoundAllianceConfirmVO, CommandStatusEnum>
    {
    }
}
