/*
 * A signal with no payload; dispatching it passes no arguments to listeners.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.signals
{
	public class BackButtonPressedSignal : Signal
	{
	}
}
