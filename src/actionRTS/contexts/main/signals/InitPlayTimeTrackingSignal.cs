/*
 * Parameterless StrangeIoC signal, used purely as a trigger with no payload.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.signals
{
	public class InitPlayTimeTrackingSignal : Signal {
	}
}
