/*
 * Strange IoC signal carrying a ServerCheatVO, whose Callback receives the server's cheat
 * response.
 */
using com.elroria.actionRTS.contexts.main.signals.vos;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.signals
{
	public class SendServerCheatSignal : Signal<ServerCheatVO>
    {
    }
}
