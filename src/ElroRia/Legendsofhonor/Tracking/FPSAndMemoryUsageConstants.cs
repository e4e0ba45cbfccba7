/*
 * Holds a single constant tracking event id, 131.
 */
namespace Elroria.Legendsofhonor.Tracking
{
    public static class FPSAndMemoryUsageConstants
    {
        #region Public static constants
        public const int EVENT_ID = 131;
        #endregion
    }
}
