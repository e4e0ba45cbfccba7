using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.view.signals.ui
{
	/// <summary>
	/// Signal to open main defense panel.
	/// </summary>
	public class OpenMainDefensePanelSignal : Signal
	{
	}
}
