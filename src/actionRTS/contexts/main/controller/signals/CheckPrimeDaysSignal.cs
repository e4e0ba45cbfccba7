/*
 * StrangeIoC signal with no payload; listeners only learn it fired.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
	public class CheckPrimeDaysSignal : Signal
	{}
}
