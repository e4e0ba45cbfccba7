using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.view.signals.server
{
    /// <summary>
    /// Request to collect the resources of the producer on the given slot id; answered on CollectResourcesConfirmSignal.
    /// </summary>
    public class CollectResourcesSignal : Signal<int>
    {
    }
}
