/*
 * Exposes internet reachability as a NetworkReachabilityStatus: not reachable, via carrier data or
 * via local network.
 */
namespace Core.Net
{
	public interface IReachabilityStatusProvider
	{
		NetworkReachabilityStatus InternetReachability { get; }
	}
}
