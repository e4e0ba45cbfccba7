/*
 * When dispatched, its ExtLogVO payload is injected into SendExtLogMessageCommand.
 */
using com.elroria.externalLogging.vos;
using strange.extensions.signal.impl;

namespace com.elroria.externalLogging.signals
{
	public class SendExtLogMessageSignal : Signal<ExtLogVO>
	{
	}
}
