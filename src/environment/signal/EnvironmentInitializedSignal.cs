/*
 * Parameterless StrangeIoC signal; dispatching it passes no data to bound commands.
 */
using strange.extensions.signal.impl;

namespace com.elroria.environment.signal {
	public class EnvironmentInitializedSignal : Signal {}
}
