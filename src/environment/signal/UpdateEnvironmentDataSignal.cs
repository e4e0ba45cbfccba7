/*
 * Parameterless StrangeIoC signal, so any bound command reads injected state, not a payload.
 */
using strange.extensions.signal.impl;

namespace com.elroria.environment.signal {
	public class UpdateEnvironmentDataSignal : Signal {}
}
