using System;

namespace com.elroria.network.worldassignment.vos
{
    /// <summary>
    /// One world assignment web request: the URL to get, the time one attempt may take, how many
    /// more attempts follow a timeout, and who gets the result.
    /// </summary>
    public class PELSALIAWebServiceRequestVO
    {
        public string Url;
        public float TimeOutInSeconds;
        public uint NumberOfRetries;
        public Action<PELSALIAWebServiceResponseVO> FinishedCallback;
    }
}
