using strange.extensions.signal.impl;

using com.elroria.actionRTS.contexts.defense.view.signals.ui.vos;

namespace com.elroria.actionRTS.contexts.defense.view.signals.ui
{
	/// <summary>
	/// Signal to open the defensive item context menu.
	/// </summary>
	public class OpenDefenseItemContextMenuSignal : Signal<OpenDefenseItemContextMenuVO>
	{
	}
}
