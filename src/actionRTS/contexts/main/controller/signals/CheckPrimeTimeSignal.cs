/*
 * Payload-free StrangeIoC signal; listeners get a notification with no data.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
	public class CheckPrimeTimeSignal : Signal
	{}
}
