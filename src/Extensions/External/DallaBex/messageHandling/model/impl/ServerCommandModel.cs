/*
 * Maps network command types to receive signals, keyed by the enum's integer value.
 */
namespace Extensions.External.DallaBex.messageHandling.model.impl {
	using System.Collections.Generic;
	using Gen.Com.Elroria.Rts.Commands.Data;
	using Extensions.External.DallaBex.messageHandling.signals;
	
	public class ServerCommandModel : IServerCommandModel {
		private readonly Dictionary<int, ReceiveServerMessageSignal> commandDictionary = new Dictionary<int, ReceiveServerMessageSignal>();

		public bool HasSignal(DataNetworkCommandNetwork.DataNetworkCommandType key) {
			return this.commandDictionary.ContainsKey((int) key);
		}

		public void RegisterSignal(DataNetworkCommandNetwork.DataNetworkCommandType key, ReceiveServerMessageSignal signal) {
			// The indexer overwrites an existing registration instead of throwing.
			this.commandDictionary[(int) key] = signal;
		}

		public ReceiveServerMessageSignal GetSignal(DataNetworkCommandNetwork.DataNetworkCommandType key) {
			// Throws KeyNotFoundException for an unregistered type; check HasSignal first.
			return this.commandDictionary[(int) key];
		}

		public void UnregisterSignal(DataNetworkCommandNetwork.DataNetworkCommandType key) {
			// Removing an unregistered type does nothing.
			this.commandDictionary.Remove((int) key);
		}
	}
}
