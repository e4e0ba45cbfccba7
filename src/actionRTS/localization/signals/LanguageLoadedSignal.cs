/*
 * A Strange signal whose dispatch carries one string argument to listeners.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.localization.signals 
{
	public class LanguageLoadedSignal : Signal<string>{}
}
