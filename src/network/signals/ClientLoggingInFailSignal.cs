/*
 * Signal carrying a NetworkLoginConfirmVO for a failed login attempt.
 */
namespace com.elroria.network.signals
{
	using com.elroria.network.vos;
	using strange.extensions.signal.impl;
	
	public class ClientLoggingInFailSignal : Signal<NetworkLoginConfirmVO>
	{
	}
}
