/*
 * Strange signal that hands listeners a JoinAllianceConfirmVo payload plus a CommandStatusEnum
 * status on dispatch.
 */
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.main.controller.utils;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.signals.network
{
    public class JoinAllianceConfirmSignal : Signal<JoinAllianceConfirmVo, CommandStatusEnum>
    {
    }
}
