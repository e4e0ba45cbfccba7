/*
 * Parameterless StrangeIoC signal; DetectEnvironmentCommand binds the detection sequence to it.
 */
using strange.extensions.signal.impl;

namespace com.elroria.environment.signal {
	public class EnvironmentDetectedSignal : Signal {}
}
