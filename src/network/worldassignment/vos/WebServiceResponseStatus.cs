namespace com.elroria.network.worldassignment.vos
{
    /// <summary>
    /// Outcome of one world assignment web request, including its retries.
    /// </summary>
    public enum WebServiceResponseStatus
    {
        Success,
        ErrorWebServiceRequestFailed,
        ErrorMaxTriesReached,
        ErrorParsingFailed,
        ErrorEmptyServerList,
    }
}
