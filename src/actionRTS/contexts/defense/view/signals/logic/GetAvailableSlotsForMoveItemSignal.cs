using strange.extensions.signal.impl;

using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.defense.view.signals.logic
{
	/// <summary>
	/// Gets the available slots for moving an item.
	/// </summary>
	public class GetAvailableSlotsForMoveItemSignal : Signal<ServerEntityKey>
	{
	}
}
