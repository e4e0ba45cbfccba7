using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.view.signals.network
{
	/// <summary>
	/// Signal to call server to save the current layout.
	/// </summary>
	public class SaveCurrentLayoutSignal : Signal
	{
	}
}
