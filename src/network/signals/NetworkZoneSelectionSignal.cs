/*
 * A StrangeIoC signal that dispatches one string argument to its listeners and adds no members.
 */
using strange.extensions.signal.impl;
namespace com.elroria.network.signals{
	public class NetworkZoneSelectionSignal : Signal<string>{

	}
}
