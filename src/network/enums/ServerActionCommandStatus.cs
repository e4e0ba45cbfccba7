/*
 * Lists server response outcomes; only OK is set explicitly, the rest count 1 to 5.
 */
namespace com.elroria.network.enums
{
    #region Server response
    public enum ServerActionCommandStatus
    {
        OK = 0,
        NotValid,
        Disconnected,
        Timeout,
        Ignore,
        InternalError,
    }
    #endregion
}
