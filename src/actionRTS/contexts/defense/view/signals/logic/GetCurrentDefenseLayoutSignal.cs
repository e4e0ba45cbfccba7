using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.view.signals.logic
{
	/// <summary>
	/// Gets the current defensive layout model.
	/// </summary>
	public class GetCurrentDefenseLayoutSignal : Signal
	{
	}
}
