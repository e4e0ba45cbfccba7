/*
 * Tracks pending requests by request id. Interceptors holds the command awaiting each response,
 * and TimeoutCounting holds how many timeout checks each one has left, starting at TIME_OUT.
 * Registering, removing and clearing always update both dictionaries together, and the timeout and
 * disconnection commands walk the TimeoutCounting keys.
 */
using System.Collections.Generic;
using com.elroria.network.messageInterception;

public class ServerMessageInterceptionModel
{
	/// <summary>
	/// Counted in runs of InterceptionTimeoutCheckCommand: a new entry survives 29 checks and times
	/// out on the 30th.
	/// </summary>
	public const int TIME_OUT = 30;
	public Dictionary<int, IInterceptionReceiverCommand> Interceptors = new Dictionary<int, IInterceptionReceiverCommand>();
	public Dictionary<int, int> TimeoutCounting = new Dictionary<int, int>();

	public IInterceptionReceiverCommand GetInterceptorForCommand(int requestID)
	{
		IInterceptionReceiverCommand interceptor;
		bool hasValue = this.Interceptors.TryGetValue(requestID, out interceptor);
		if (hasValue) {
			return interceptor;
		}

		// Null means no command is waiting on this id.
		return null;
	}

	public void RegisterInterceptorForKey(IInterceptionReceiverCommand interceptor, int requestID)
	{
		IInterceptionReceiverCommand inter;
		bool hasValue = this.Interceptors.TryGetValue(requestID, out inter);
		if (hasValue) {
			// A duplicate id is replaced with a warning, and its countdown restarts at TIME_OUT.
			com.elroria.ggLog.GGLog.LogWarning("Replacing the existing interceptor for the command " + requestID, com.elroria.ggLog.LogMessageType.ServerSync);
		}
		
		this.Interceptors[requestID] = interceptor;
		this.TimeoutCounting[requestID] = TIME_OUT;
	}

	public void RemoveInterceptorForKey(int requestID)
	{
		IInterceptionReceiverCommand inter;
		bool hasValue = this.Interceptors.TryGetValue(requestID, out inter);
		
		// Removing an unknown id does nothing.
		if (hasValue) {
			this.Interceptors.Remove(requestID);
			this.TimeoutCounting.Remove(requestID);
		}
	}

	public void Clear()
	{
		this.Interceptors.Clear();
		this.TimeoutCounting.Clear();
	}
}
