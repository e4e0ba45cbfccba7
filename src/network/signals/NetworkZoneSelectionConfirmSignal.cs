/*
 * Signal typed to carry a ServerCommandStatus when dispatched, adding no members.
 */
using com.elroria.network.enums;
using strange.extensions.signal.impl;

namespace com.elroria.network.signals
{
	public class NetworkZoneSelectionConfirmSignal : Signal<ServerCommandStatus>
	{
	}
}
