namespace com.elroria.network.enums
{
    /// <summary>
    /// What became of one request to the server, as the sync server commands report it to their
    /// HandleResponse. ResponseReceived means a reply of the expected type arrived (its own status
    /// code may still be an error); the rest say why there is no usable reply.
    /// OK, Ok, SUCCESS, Success and NO_ERROR are other names that callers use for
    /// ResponseReceived.
    /// </summary>
    public enum ServerCommandStatus
    {
        ResponseReceived = 0,
        ValidationError,
        NothingToSend,
        Disconnected,
        Timeout,
        InternalError,
        EmptyResponse,

        OK = ResponseReceived,
        Ok = ResponseReceived,
        SUCCESS = ResponseReceived,
        Success = ResponseReceived,
        NO_ERROR = ResponseReceived,
    }
}
