/*
 * Reasons for a disconnect, with Unknown first so it is the default.
 */
namespace com.elroria.network.enums
{
    public enum DisconnectReason
    {
        Unknown,
        VersionCheckFailed,
        DebugCheat
    }
}
