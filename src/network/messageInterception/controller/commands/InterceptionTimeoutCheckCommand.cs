/*
 * Each run counts every pending request down by one. A count that reaches zero removes the entry
 * and calls its interceptor back with Timeout and a null response, so an entry registered with 30
 * times out on the 30th run.
 */
namespace com.elroria.network.messageInterception.controller.commands
{
	using System.Collections.Generic;
	using com.elroria.network.messageInterception.enums;
	using strange.extensions.command.impl;
	
	public class InterceptionTimeoutCheckCommand : Command
	{
		[Inject]
		public ServerMessageInterceptionModel InterceptionModel { get; set; }
		
		public override void Execute()
		{
			// Keys are copied first because writing or removing entries while enumerating would
			// throw.
			List<int> keys = new List<int>();
			foreach (int key in this.InterceptionModel.TimeoutCounting.Keys)
			{
				keys.Add(key);
			}
			
			for (int i = 0; i < keys.Count; i++) {
				int value = this.InterceptionModel.TimeoutCounting[keys[i]];
				value--;
				
				// Counts still above zero are stored back and wait for the next run.
				if(value > 0) {
					this.InterceptionModel.TimeoutCounting[keys[i]] = value;
					continue;
				}
				
				IInterceptionReceiverCommand interceptor = this.InterceptionModel.GetInterceptorForCommand(keys[i]);
				this.InterceptionModel.RemoveInterceptorForKey(keys[i]);
				interceptor.InterceptionCallback(ServerMessageInterceptionStatus.Timeout, null);
			}
		}
	}
}
