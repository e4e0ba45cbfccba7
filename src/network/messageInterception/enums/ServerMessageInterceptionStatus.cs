namespace com.elroria.network.messageInterception.enums
{
    /// <summary>
    /// How a pending request ended for the command waiting on it: its reply came (OK), the
    /// connection dropped, or its countdown ran out. Received and DisconnectionOcurred are other
    /// names that callers use for OK and Disconnected.
    /// </summary>
    public enum ServerMessageInterceptionStatus
    {
        OK = 0,
        Disconnected,
        Timeout,

        Received = OK,
        DisconnectionOcurred = Disconnected,
    }
}
