/*
 * StrangeIoC signal carrying one bool payload to the listeners bound to it.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
	public class GoogleGameServiceAuthenticateConfirmSignal : Signal<bool>
	{}
}
