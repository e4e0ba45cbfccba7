/*
 * StrangeIoC signal without payload; listeners receive the bare dispatch only.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
	public class CheckCompletedQuestLogQuestsSignal : Signal
	{}
}
