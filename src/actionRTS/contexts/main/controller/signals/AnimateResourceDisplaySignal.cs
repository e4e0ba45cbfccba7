/*
 * StrangeIoC signal carrying a dictionary from int keys to bool flags.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
	public class AnimateResourceDisplaySignal : Signal<Dictionary<int, bool>>
	{
	}
}
