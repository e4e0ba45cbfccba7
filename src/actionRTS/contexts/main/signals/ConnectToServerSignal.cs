/*
 * Parameterless StrangeIoC signal; dispatching it passes no payload to its listeners.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.signals
{
	public class ConnectToServerSignal : Signal
	{

	}
}
