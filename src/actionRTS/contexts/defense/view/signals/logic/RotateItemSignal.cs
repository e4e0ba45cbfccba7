using strange.extensions.signal.impl;

using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.defense.view.signals.logic
{
	/// <summary>
	/// Signal to rotate item in a layout.
	/// </summary>
	public class RotateItemSignal : Signal<ServerEntityKey>
	{
	}
}
