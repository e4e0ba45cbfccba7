/*
 * Defines three rating answer codes starting at 1, plus a tracking event id of 71.
 */
namespace Elroria.Core.Tracking
{
    public enum RatingType
    {
        RATE_NOW = 1,
        NOT_NOW  = 2,
        NEVER    = 3
    }

    public static class MobileUserRatingConstants
    {
        #region Public static constants
        public const int EVENT_ID = 71;
        #endregion
    }
}
