/*
 * Parameterless Strange signal; dispatching it carries no data to listeners.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.entities.signals
{
	public class BalancingLoadSignal : Signal { }
}
