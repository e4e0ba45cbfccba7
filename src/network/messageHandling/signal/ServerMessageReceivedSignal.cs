/*
 * Carries a numeric command ID and raw payload, the values ServerMessageReceivedCommand receives
 * by injection.
 */
using strange.extensions.signal.impl;

namespace com.elroria.network.messageHandling.signal
{
	public class ServerMessageReceivedSignal : Signal<int,byte[]>
    {
    }
}
