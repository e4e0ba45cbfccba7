/*
 * Declares a StrangeIoC signal that passes its listeners a ServerCommandStatus together with a
 * ResponseVersionCheckNetwork message.
 */
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using com.elroria.network.enums;
using strange.extensions.signal.impl;

namespace com.elroria.network.signals
{
	public class NetworkVersionCheckConfirmSignal : Signal<ServerCommandStatus, ResponseVersionCheckNetwork>
	{
	}
}
