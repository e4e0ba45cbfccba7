/*
 * Parameterless signal, with no payload, named for a network disconnection.
 */
namespace com.elroria.network.messageInterception.signals
{
	using strange.extensions.signal.impl;

	public class InterceptNetworkDisconnectionSignal : Signal
	{
	}
}
