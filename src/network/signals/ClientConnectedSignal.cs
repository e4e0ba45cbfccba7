/*
 * Parameterless signal, with no payload, named for a client connection.
 */
namespace com.elroria.network.signals
{
	using strange.extensions.signal.impl;

	public class ClientConnectedSignal : Signal
	{
	}
}
