/*
 * Signal carrying the raw byte array of a received server message.
 */
namespace Extensions.External.DallaBex.messageHandling.signals {
	using strange.extensions.signal.impl;

	public class ReceiveServerMessageSignal : Signal<byte[]> {
	}
}
