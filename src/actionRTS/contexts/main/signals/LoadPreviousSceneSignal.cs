/*
 * Strange IoC signal dispatched with a SceneEnum and a string-keyed object dictionary, both handed
 * to listeners.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.enums;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.signals
{
	public class LoadPreviousSceneSignal:Signal<SceneEnum, Dictionary<string, object>>
	{
		public LoadPreviousSceneSignal()
		{
		}
	}
}
