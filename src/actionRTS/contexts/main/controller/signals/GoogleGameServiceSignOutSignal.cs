/*
 * Payload-free StrangeIoC signal; listeners subscribe by this type and receive no arguments.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
	public class GoogleGameServiceSignOutSignal : Signal
	{
	}
}
