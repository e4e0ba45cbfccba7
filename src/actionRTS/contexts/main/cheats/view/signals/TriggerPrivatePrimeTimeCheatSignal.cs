using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.cheats.view.signals
{
    /// <summary>
    /// Bonus percent and duration in seconds of a private prime time the server should start.
    /// </summary>
    public class TriggerPrivatePrimeTimeCheatSignal : Signal<float, int>
    {
    }
}
