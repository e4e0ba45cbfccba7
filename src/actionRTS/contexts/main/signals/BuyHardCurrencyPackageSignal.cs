/*
 * StrangeIoC signal carrying a single string payload to the bound listeners.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.signals
{
	public class BuyHardCurrencyPackageSignal : Signal<string>
	{}
}
