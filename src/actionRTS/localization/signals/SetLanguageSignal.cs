using strange.extensions.signal.impl;
using com.elroria.cyleNor;

namespace com.elroria.actionRTS.localization.signals 
{
	/// <summary>
	/// The payload is a single string.
	/// </summary>
	public class SetLanguageSignal : Signal<string>{}
}
