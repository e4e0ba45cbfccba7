/*
 * StrangeIoC signal carrying a single bool payload to its bound listeners.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
	public class GoogleGameServiceSaveGameConfirmSignal : Signal<bool>
	{}
}
