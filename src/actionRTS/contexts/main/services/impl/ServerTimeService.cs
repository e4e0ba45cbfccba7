using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.services.impl
{
    /// <summary>
    /// This service is used to convert the given server time into a local time.
    /// </summary>
    public class ServerTimeService : IServerTimeService
    {
        /// <summary>
        /// Local seconds since startup minus server time; it stays zero until
        /// UpdateServerTimeOffset is called.
        /// </summary>
        private int serverTimeOffset;

        public int ConvertToLocalTime(int serverTime)
        {
            int result = serverTime + serverTimeOffset;
            return result;
        }

        public void UpdateServerTimeOffset(int serverTime)
        {
            // For example, 120 seconds since startup and server time 1000 give an offset of -880.
            serverTimeOffset = (int)Time.realtimeSinceStartup - serverTime;
        }

        public int ConvertToTimeDifference(int serverTimestamp)
        {
            int converted = ConvertToLocalTime(serverTimestamp);
            // Absolute value, so past and future timestamps both give a positive distance in
            // seconds.
            int difference = Mathf.Abs(converted - (int)Time.realtimeSinceStartup);
            return difference;
        }
    }
}
