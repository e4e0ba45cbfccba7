using com.elroria.actionRTS.contexts.main.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.view.signals.server
{
    /// <summary>
    /// Request side of the quest reward collection; the answer comes on
    /// CollectQuestRewardsConfirmSignal.
    /// </summary>
    public class CollectQuestRewardsSignal : Signal<CollectQuestRewardsVO>
    {
    }
}
