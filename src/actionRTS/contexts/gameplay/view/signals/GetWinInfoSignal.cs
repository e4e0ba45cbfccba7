/*
 * Parameterless StrangeIoC signal whose dispatch carries no data, only the request for win info.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals
{
	public class GetWinInfoSignal : Signal {}
}
