using strange.extensions.signal.impl;

using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.defense.view.signals.logic
{
	/// <summary>
	/// Signal to remove item from a layout.
	/// </summary>
	public class RemoveItemSignal : Signal<ServerEntityKey>
	{
	}
}
