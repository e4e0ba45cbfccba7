/*
 * Holds connection type codes numbered 0 to 3 and a fixed tracking event id of 62.
 */
namespace Elroria.Core.Tracking
{
    public enum ConnectionType
    {
        unknown  = 0,
        LAN      = 1,
        WIFI     = 2,
        MOBILE3G = 3
    }

    public static class FirstLoaderConstants
    {
        #region Public static constants
        public const int EVENT_ID = 62;
        #endregion
    }
}
