/*
 * StrangeIoC signal with no type parameters, so Dispatch carries no data.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.signals
{
	public class FirstServerSyncSignal : Signal
	{

	}
}
