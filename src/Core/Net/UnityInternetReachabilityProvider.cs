/*
 * Maps the engine's reachability value onto the core NetworkReachabilityStatus, so code reading
 * IReachabilityStatusProvider never depends on the engine's own enum.
 */
using UnityEngine;

namespace Core.Net
{
	/// <summary>
	/// Reports the engine's view of the device network (Application.internetReachability).
	/// </summary>
	public class UnityInternetReachabilityProvider : IReachabilityStatusProvider
	{
		public NetworkReachabilityStatus InternetReachability
		{
			get
			{
				switch (Application.internetReachability)
				{
					case NetworkReachability.ReachableViaCarrierDataNetwork:
						return NetworkReachabilityStatus.ReachableViaCarrierDataNetwork;
					case NetworkReachability.ReachableViaLocalAreaNetwork:
						return NetworkReachabilityStatus.ReachableViaLocalAreaNetwork;
					// Any other engine value, NotReachable included, is reported as NotReachable.
					default:
						return NetworkReachabilityStatus.NotReachable;
				}
			}
		}
	}
}
