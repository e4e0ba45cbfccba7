/*
 * StrangeIoC signal that hands a GetBattleLogMessageInfoVO to its listeners on dispatch.
 */
using com.elroria.actionRTS.contexts.main.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals.server
{
    public class GetBattleLogMessageInfoSignal : Signal<GetBattleLogMessageInfoVO>
    {
    }
}
