/*
 * Parameterless StrangeIoC signal asking for the unread messages counter to be reset.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.signals.logic
{
	using strange.extensions.signal.impl;

	public class ResetUnreadMessagesCounterSignal : Signal
	{
	}
}
