/*
 * StrangeIoC signal carrying a single bool payload to the bound listeners.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.signals
{
	public class BuyHardCurrencyPackageConfirmSignal : Signal<bool>
	{}
}
