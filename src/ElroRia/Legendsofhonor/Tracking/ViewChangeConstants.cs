/*
 * Holds one constant tracking event id, 114, fixed at compile time.
 */
namespace Elroria.Legendsofhonor.Tracking
{
    public static class ViewChangeConstants
    {
        #region Public static constants
        public const int EVENT_ID = 114;
        #endregion
    }
}
