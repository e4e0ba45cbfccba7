/*
 * Strange IoC signal passing one int to its listeners.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.signals
{
	public class ShowMeQuestSignal : Signal<int>
	{
	}
}
