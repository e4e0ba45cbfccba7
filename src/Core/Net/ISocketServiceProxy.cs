/*
 * Routes server traffic by integer command number. Map stores an Action<byte[]> for a command and
 * GetMapping returns it, OnMessageReceived takes incoming commands, and Send sends outgoing ones.
 */
using System;

namespace Core.Net
{
	public interface ISocketServiceProxy
	{
		event OnConnectedHandler OnConnectedHandler;

		event OnConnectionFailedHandler OnConnectionFailedHandler;

		event OnConnectionLostHandler OnConnectionLostHandler;

		void Send(BinaryServerCommand cmd);

		void OnMessageReceived(BinaryServerCommand cmd);

		bool IsConnected { get; }

		void Map(int command, Action<byte[]> action);

		Action<byte[]> GetMapping(int command);
	}
}
