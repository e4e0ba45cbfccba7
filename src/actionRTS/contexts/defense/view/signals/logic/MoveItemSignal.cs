using strange.extensions.signal.impl;

using com.elroria.actionRTS.contexts.defense.vos;

namespace com.elroria.actionRTS.contexts.defense.view.signals.logic
{
	/// <summary>
	/// Signal to move an item in a layout.
	/// </summary>
	public class MoveItemSignal : Signal<MoveItemVO>
	{
	}
}
