using com.elroria.actionRTS.entities;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.playername.view.signals
{
	/// <summary>
	/// Signal that is dispatched when the player wants to change its name.
	/// </summary>
	public class SetPlayerNameSignal : Signal<string>
	{
	}
}
