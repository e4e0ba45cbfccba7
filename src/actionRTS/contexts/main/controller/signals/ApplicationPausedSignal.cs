/*
 * StrangeIoC signal with one bool payload passed to its listeners.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
	public class ApplicationPausedSignal : Signal<bool>
	{
	}
}
