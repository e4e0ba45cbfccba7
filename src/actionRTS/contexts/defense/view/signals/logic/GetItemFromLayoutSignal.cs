using strange.extensions.signal.impl;

using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.defense.view.signals.logic
{
	/// <summary>
	/// Gets an item from the current defensive layout.
	/// </summary>
	public class GetItemFromLayoutSignal : Signal<ServerEntityKey>
	{
	}
}
