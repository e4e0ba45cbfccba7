/*
 * Declares a StrangeIoC signal that passes its listeners one DisconnectReason value.
 */
using com.elroria.network.enums;
using strange.extensions.signal.impl;

namespace com.elroria.network.signals
{
	public class ClientDisconnectedSignal : Signal<DisconnectReason>
	{
	}
}
