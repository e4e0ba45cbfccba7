/*
 * Parameterless Strange IoC signal; listeners are called with no arguments.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.signals
{
	public class LoadFirstSceneSignal:Signal
	{
		public LoadFirstSceneSignal()
		{
		}
	}
}
