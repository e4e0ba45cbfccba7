/*
 * Signal carrying an integer and a byte array for a received message.
 */
namespace Extensions.External.DallaBex.messageHandling.signals {
	using Gen.Com.Elroria.Warlands.Protocol.Data;
	using strange.extensions.signal.impl;

	public class ServerMessageReceivedSignal : Signal<int, byte[]> {
	}
}
