using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.view.signals
{
    /// <summary>
    /// Asks for a fresh resources event: bound to ResourcesChangedProxyCommand, which reads the
    /// current amounts and caps and dispatches ResourcesChangedSignal.
    /// </summary>
    public class ResourcesChangedProxySignal : Signal
    {
    }
}
