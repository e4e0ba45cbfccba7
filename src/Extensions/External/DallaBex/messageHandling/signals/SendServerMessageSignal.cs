/*
 * Signal carrying a command type and a protobuf request; AMultipleServerActionsCommand dispatches
 * it once per request.
 */
namespace Extensions.External.DallaBex.messageHandling.signals {
	using Gen.Com.Elroria.Rts.Commands.Data;
	using SilentOrbit.ProtocolBuffers;
	using strange.extensions.signal.impl;

	public class SendServerMessageSignal : Signal<DataNetworkCommandNetwork.DataNetworkCommandType, IProtoBuf> {
	}
}
