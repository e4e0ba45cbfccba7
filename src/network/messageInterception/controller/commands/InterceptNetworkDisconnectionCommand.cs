/*
 * Fails every pending request when the network disconnects: each interceptor is removed from the
 * model, then called back with Disconnected and a null response.
 */
namespace com.elroria.network.messageInterception.controller.commands
{
	using System.Collections.Generic;
	using com.elroria.network.messageInterception.enums;
	using strange.extensions.command.impl;
	
	public class InterceptNetworkDisconnectionCommand : Command
	{
		[Inject]
		public ServerMessageInterceptionModel InterceptionModel { get; set; }
		
		public override void Execute()
		{
			// Keys are copied first because removing entries while enumerating the dictionary
			// would throw.
			List<int> keys = new List<int>();
			foreach (int key in this.InterceptionModel.TimeoutCounting.Keys)
			{
				keys.Add(key);
			}
			
			for (int i = 0; i < keys.Count; i++) {
				IInterceptionReceiverCommand interceptor = this.InterceptionModel.GetInterceptorForCommand(keys[i]);
				// Removed before the callback, so an id the callback registers is not in this
				// pass's key copy.
				this.InterceptionModel.RemoveInterceptorForKey(keys[i]);
				interceptor.InterceptionCallback(ServerMessageInterceptionStatus.Disconnected, null);
			}
		}
	}
}
