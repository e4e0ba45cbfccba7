using strange.extensions.signal.impl;

using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.defense.view.signals.network
{
	/// <summary>
	/// Signal to request (server) boost of item upgrade.
	/// </summary>
	public class FinishItemUpgradeSignal : Signal<ServerEntityKey, bool>
	{
	}
}
