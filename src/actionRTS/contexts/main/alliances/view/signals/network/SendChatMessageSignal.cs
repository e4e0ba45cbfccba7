/*
 * StrangeIoC signal carrying the text of an alliance chat message to send.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.signals.network
{
	using strange.extensions.signal.impl;

	public class SendChatMessageSignal : Signal<string>
	{
	}
}
