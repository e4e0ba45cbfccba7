using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.view.signals.logic
{
	/// <summary>
	/// Signal to restore the saved layout.
	/// </summary>
	public class RestoreSavedLayoutSignal : Signal
	{
	}
}
