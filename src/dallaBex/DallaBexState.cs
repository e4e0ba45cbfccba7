/*
 * Connection states, from uninitialized through server selection, zone request, version check,
 * registration and login, to disconnecting.
 */
namespace com.elroria.dallaBex
{
    public enum DallaBexState
    {
        Unitialized,
        Disconnected,
        SelectingServer,
        Connecting,
        RequestingZoneSelection,
        CheckingClientVersion,
        InvalidClientVersion,
        RegisteringUser,
        LoggingInUser,
        LoggedIn,
        Disconnecting
    }
}
