using com.elroria.actionRTS.contexts.main.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.view.signals.server
{
    /// <summary>
    /// Request to replay the battle of an inbox message; the answer comes on
    /// StartBattleReplayConfirmSignal.
    /// </summary>
    public class StartBattleReplaySignal : Signal<StartBattleReplayVO>
    {
    }
}
