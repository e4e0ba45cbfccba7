using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.cheats.view.signals
{
    /// <summary>
    /// Hard currency amount of a payment the server should simulate.
    /// </summary>
    public class TriggerPaymentCheatSignal : Signal<int>
    {
    }
}
