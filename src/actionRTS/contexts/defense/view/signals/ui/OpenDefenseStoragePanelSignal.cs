using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.view.signals.ui
{
	/// <summary>
	/// Signal to open defense storage panel.
	/// </summary>
	public class OpenDefenseStoragePanelSignal : Signal
	{
	}
}
