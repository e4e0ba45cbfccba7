/*
 * Lets implementations add tracking info to a Thrift TBase event, and defines the connection
 * types.
 */
using UnityEngine;
using Thrift.Protocol;

namespace com.elroria.Tracking.utils
{
    public interface ITrackingInfoFiller<T> where T : TBase
    {
        void AddTrackingInfo(T trackingEvent);
    }

    public enum ConnectionType
    {
        /// <summary>
        /// The values are set explicitly, so LAN is 1, WIFI 2 and MOBILE3G 3 whatever the
        /// declaration order.
        /// </summary>
        WIFI = 2,
        LAN = 1,
        MOBILE3G = 3
    }
}
