using com.elroria.network.worldassignment.vos;

namespace com.elroria.network.worldassignment.services
{
    /// <summary>
    /// Sends world assignment web requests one at a time; each request's FinishedCallback gets
    /// its outcome.
    /// </summary>
    public interface IWebServiceRequestService
    {
        void Init();

        void SendRequest(PELSALIAWebServiceRequestVO vo);
    }
}
