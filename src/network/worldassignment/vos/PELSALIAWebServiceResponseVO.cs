using System.Collections.Generic;

namespace com.elroria.network.worldassignment.vos
{
    /// <summary>
    /// Result of a world assignment web request. ServerList is filled only on Success; ErrorText
    /// describes the outcome either way.
    /// </summary>
    public class PELSALIAWebServiceResponseVO
    {
        public WebServiceResponseStatus Status;
        public List<ServerInstanceVO> ServerList;
        public string ErrorText;
    }
}
