/*
 * Strange IoC signal passing a single string to each listener.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.signals
{
	public class SceneLoadedSignal : Signal<string>
	{
		public SceneLoadedSignal()
		{
		}
	}
}
