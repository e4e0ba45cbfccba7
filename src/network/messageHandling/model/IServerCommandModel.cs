/*
 * Declares a registry that maps each network command type to a receive-message signal, with
 * operations to test, register, fetch and remove the signal for a type.
 */
using com.elroria.network.messageHandling.signal;
namespace com.elroria.network.messageHandling.model
{
	public interface IServerCommandModel
	{
		/// <summary>
		/// Lets callers check a key before fetching or registering its signal.
		/// </summary>
		bool HasSignal(Gen.Com.Elroria.Rts.Commands.Data.DataNetworkCommandNetwork.DataNetworkCommandType key);

		void RegisterSignal(Gen.Com.Elroria.Rts.Commands.Data.DataNetworkCommandNetwork.DataNetworkCommandType key, ReceiveServerMessageSignal signal);

		ReceiveServerMessageSignal GetSignal(Gen.Com.Elroria.Rts.Commands.Data.DataNetworkCommandNetwork.DataNetworkCommandType key);

		void UnregisterSignal(Gen.Com.Elroria.Rts.Commands.Data.DataNetworkCommandNetwork.DataNetworkCommandType key);
	}
}
