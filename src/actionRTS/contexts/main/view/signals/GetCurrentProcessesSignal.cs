using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.view.signals
{
    /// <summary>
    /// Asks for the running timed jobs (constructions, upgrades, repairs); answered on
    /// GetCurrentProcessesConfirmSignal.
    /// </summary>
    public class GetCurrentProcessesSignal : Signal
    {
    }
}
