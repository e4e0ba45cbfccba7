/*
 * Strange IoC signal passing a ShowMeVO payload to its listeners.
 */
using com.elroria.actionRTS.contexts.main.signals.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.signals
{
	public class ShowMeSignal : Signal<ShowMeVO>
	{
	}
}
