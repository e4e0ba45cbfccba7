/*
 * Empty StrangeIoC signal; listeners are triggered by dispatch alone, without arguments.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.signals
{
	public class GetServerInstancesSignal : Signal {
	}
}
