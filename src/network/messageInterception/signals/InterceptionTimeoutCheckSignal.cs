/*
 * Parameterless signal, with no payload, named for an interception timeout check.
 */
namespace com.elroria.network.messageInterception.signals
{
	using strange.extensions.signal.impl;
	
	public class InterceptionTimeoutCheckSignal : Signal
	{

	}
}
