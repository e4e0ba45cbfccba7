/*
 * Signal carrying a NetworkRegisterPlayerConfirmVO for a registered client.
 */
namespace com.elroria.network.signals
{
	using com.elroria.network.vos;
	using strange.extensions.signal.impl;
	
	public class ClientRegisteredSignal : Signal<NetworkRegisterPlayerConfirmVO>
	{
	}
}
