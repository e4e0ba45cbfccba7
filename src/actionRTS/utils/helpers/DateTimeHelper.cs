using System;

namespace com.elroria.actionRTS.utils.helpers
{
    /// <summary>
    /// Unix time helpers: seconds or milliseconds since 1970-01-01 UTC.
    /// </summary>
    public static class DateTimeHelper
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Current unix time in whole seconds.
        /// </summary>
        public static int CurrentTimeInSecondsToInt()
        {
            return (int)(DateTime.UtcNow - UnixEpoch).TotalSeconds;
        }

        /// <summary>
        /// Current unix time in milliseconds.
        /// </summary>
        public static long CurrentTimeToLong()
        {
            return (long)(DateTime.UtcNow - UnixEpoch).TotalMilliseconds;
        }

        /// <summary>
        /// The local time of a unix time in milliseconds, as CurrentTimeToLong gives it.
        /// </summary>
        public static DateTime ConvertFromMiliseconds(long milliseconds)
        {
            return UnixEpoch.AddMilliseconds(milliseconds).ToLocalTime();
        }
    }
}
