using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.view.signals.logic
{
	/// <summary>
	/// Gets the available slots for an item from storage.
	/// </summary>
	public class GetAvailableSlotsForStorageSignal : Signal<int>
	{
	}
}
