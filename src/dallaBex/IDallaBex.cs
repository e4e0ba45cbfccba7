/*
 * Contract for a connection with a readable state, callback-based connect, disconnect, and command
 * requests sent as bytes.
 */
namespace com.elroria.dallaBex
{
    public interface IDallaBex
    {
        DallaBexState State { get; }
        void Connect(ConnectDelegate callback, bool resetAttempts = true);
        bool IsLoggedIn();
        bool IsConnected();
        void Disconnect();
        void Request(int cmd, byte[] bytes);
    }
}
