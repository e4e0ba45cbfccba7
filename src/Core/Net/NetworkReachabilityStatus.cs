/*
 * Reachability states; NotReachable is value 0 and so the default.
 */
namespace Core.Net
{
	public enum NetworkReachabilityStatus
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}
}
