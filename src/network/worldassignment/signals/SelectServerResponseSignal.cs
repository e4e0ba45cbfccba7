/*
 * Strange signal that hands one ServerInstanceVO to each listener.
 */
using com.elroria.network.worldassignment.vos;
using strange.extensions.signal.impl;

namespace com.elroria.network.worldassignment.signals
{
	public class SelectServerResponseSignal : Signal<ServerInstanceVO>{}
}
