/*
 * Carries the raw payload bytes of one incoming message of the command type it is registered for.
 */
using strange.extensions.signal.impl;

namespace com.elroria.network.messageHandling.signal
{
    public class ReceiveServerMessageSignal : Signal<byte[]>
    {
    }
}
