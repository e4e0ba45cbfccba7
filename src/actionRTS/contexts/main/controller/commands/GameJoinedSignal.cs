/*
 * StrangeIoC signal with no payload; dispatching it only notifies bound listeners.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
	public class GameJoinedSignal : Signal
	{}
}
