/*
 * Signal carrying a request id and the command awaiting its response.
 */
namespace com.elroria.network.messageInterception.signals
{
	using strange.extensions.signal.impl;

	public class RegisterServerMessageInterceptionSignal : Signal<int, IInterceptionReceiverCommand>
	{
	}
}
