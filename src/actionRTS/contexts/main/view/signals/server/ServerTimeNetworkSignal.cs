using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.view.signals.server
{
    /// <summary>
    /// Request for the server's time; answered on ServerTimeConfirmSignal.
    /// </summary>
    public class ServerTimeNetworkSignal : Signal
    {
    }
}
