/*
 * Empty StrangeIoC signal subclass; Dispatch takes no arguments and carries nothing.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.signals
{
	public class MainContextInitSignal : Signal
	{
	}
}
