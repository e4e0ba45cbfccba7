/*
 * StrangeIoC signal carrying one BuyConsumableVO payload to its bound listeners.
 */
using com.elroria.actionRTS.contexts.main.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.signals
{
	public class BuyConsumableSignal : Signal<BuyConsumableVO>
	{}
}
