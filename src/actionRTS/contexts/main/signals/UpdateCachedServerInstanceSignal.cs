/*
 * StrangeIoC signal without parameters, acting only as a trigger for listeners.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.signals
{
	public class UpdateCachedServerInstanceSignal : Signal {
	}
}
