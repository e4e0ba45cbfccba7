/*
 * Payload-free StrangeIoC signal; dispatching it just notifies bound listeners.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
	public class CheckPrimeDayRewardsSignal : Signal
	{}
}
