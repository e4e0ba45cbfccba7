using strange.extensions.signal.impl;

using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.defense.view.signals.network
{
	/// <summary>
	/// Signal to request (server) upgrade of item.
	/// </summary>
	public class StartUpgradeItemSignal : Signal<ServerEntityKey, bool>
	{
	}
}
