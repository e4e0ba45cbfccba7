using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.view.signals.logic
{
	/// <summary>
	/// Signal to perform the automatic layout.
	/// </summary>
	public class PerformAutoLayoutSignal : Signal
	{
	}
}
