/*
 * Signal carrying a NetworkLoginConfirmVO for a client that logged in.
 */
namespace com.elroria.network.signals {
	using com.elroria.network.vos;
	using strange.extensions.signal.impl;
	
	public class ClientLoggedInSignal : Signal<NetworkLoginConfirmVO> {
	}
}
