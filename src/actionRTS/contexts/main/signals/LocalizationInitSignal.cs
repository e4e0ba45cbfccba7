/*
 * StrangeIoC signal without payload; any bound listeners run on Dispatch.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.signals
{
	public class LocalizationInitSignal : Signal {}
}
