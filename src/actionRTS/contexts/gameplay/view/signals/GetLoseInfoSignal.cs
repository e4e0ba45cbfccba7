/*
 * Parameterless StrangeIoC signal; dispatching it carries no data, only the request itself.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals
{
	public class GetLoseInfoSignal : Signal {}
}
