/*
 * StrangeIoC signal that passes a single bool to each listener on dispatch.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
	public class GoogleGameServiceSignOutConfirmSignal : Signal<bool>
	{
	}
}
