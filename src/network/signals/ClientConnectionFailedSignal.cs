/*
 * Signal carrying a ConnectionError for a failed client connection.
 */
namespace com.elroria.network.signals
{
	using Core.Net;
	using strange.extensions.signal.impl;

	public class ClientConnectionFailedSignal : Signal<ConnectionError>
	{
	}
}
