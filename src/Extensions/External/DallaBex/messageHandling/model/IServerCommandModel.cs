/*
 * Keyed store of ReceiveServerMessageSignal instances by DataNetworkCommandType. HasSignal checks
 * a key, GetSignal returns the signal, and RegisterSignal and UnregisterSignal add and remove
 * entries by that same key.
 */
using Extensions.External.DallaBex.messageHandling.signals;
using Gen.Com.Elroria.Rts.Commands.Data;

namespace Extensions.External.DallaBex.messageHandling.model
{
	public interface IServerCommandModel
	{
		bool HasSignal(DataNetworkCommandNetwork.DataNetworkCommandType key);

		void RegisterSignal(DataNetworkCommandNetwork.DataNetworkCommandType key, ReceiveServerMessageSignal signal);

		ReceiveServerMessageSignal GetSignal(DataNetworkCommandNetwork.DataNetworkCommandType key);

		void UnregisterSignal(DataNetworkCommandNetwork.DataNetworkCommandType key);
	}
}
