/*
 * Maps each command type, stored by its integer value, to the signal that carries that command's
 * raw bytes. Registering a type again replaces its signal. GetSignal throws KeyNotFoundException
 * for an unregistered type, so callers check HasSignal first. Unregistering a type that is not
 * present does nothing.
 */
using System;
using System.Collections.Generic;
using Gen.Com.Elroria.Rts.Commands.Data;
using com.elroria.network.messageHandling.signal;

namespace com.elroria.network.messageHandling.model.impl
{
    public class ServerCommandModel : IServerCommandModel
    {
        private readonly Dictionary<Int32, ReceiveServerMessageSignal> commandDictionary = new Dictionary<int, ReceiveServerMessageSignal>();

        public bool HasSignal(DataNetworkCommandNetwork.DataNetworkCommandType key)
        {
            return commandDictionary.ContainsKey((int)key);
        }

        public void RegisterSignal(DataNetworkCommandNetwork.DataNetworkCommandType key, ReceiveServerMessageSignal signal)
        {
            commandDictionary[(int)key] = signal;
        }

        public ReceiveServerMessageSignal GetSignal(DataNetworkCommandNetwork.DataNetworkCommandType key)
        {
            return commandDictionary[(int)key];
        }

        public void UnregisterSignal(DataNetworkCommandNetwork.DataNetworkCommandType key)
        {
            commandDictionary.Remove((int)key);
        }
    }
}
