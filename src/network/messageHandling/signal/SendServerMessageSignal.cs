/*
 * Carries a command type and a request protocol buffer, the same pair SendServerMessageCommand
 * receives by injection.
 */
using strange.extensions.signal.impl;
using SilentOrbit.ProtocolBuffers;
using Gen.Com.Elroria.Rts.Commands.Data;

namespace com.elroria.network.messageHandling.signal
{
    public class SendServerMessageSignal : Signal<DataNetworkCommandNetwork.DataNetworkCommandType, IProtoBuf>
    {
    }
}
