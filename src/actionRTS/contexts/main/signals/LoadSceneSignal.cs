/*
 * Strange IoC signal whose dispatch carries three values in order: a SceneEnum, a string-keyed
 * object dictionary and a bool.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.enums;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.signals
{
	public class LoadSceneSignal : Signal<SceneEnum,
                                          Dictionary<string, object>,
                                          bool>
	{
	
	}
}
