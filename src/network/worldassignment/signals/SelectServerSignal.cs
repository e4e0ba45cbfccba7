/*
 * Strange signal with no payload; dispatching only notifies listeners.
 */
using strange.extensions.signal.impl;

namespace com.elroria.network.worldassignment.signals
{
	public class SelectServerSignal : Signal{}
}
