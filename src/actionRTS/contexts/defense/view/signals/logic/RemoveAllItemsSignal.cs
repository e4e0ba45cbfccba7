using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.view.signals.logic
{
	/// <summary>
	/// Signal to remove all items from a layout.
	/// </summary>
	public class RemoveAllItemsSignal : Signal
	{
	}
}
