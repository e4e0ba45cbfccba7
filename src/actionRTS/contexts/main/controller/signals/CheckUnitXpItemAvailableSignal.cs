/*
 * StrangeIoC signal without payload; dispatch alone notifies the bound listeners.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
	public class CheckUnitXpItemAvailableSignal : Signal
	{}
}
