/*
 * Holds a local command status beside the server's login response and login error response, as
 * public fields with no logic.
 */
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using com.elroria.network.enums;

namespace com.elroria.network.vos{
    public class NetworkLoginConfirmVO {
        public ServerCommandStatus localStatus;
	    public ResponseLoginNetwork serverResponse;
	    public ResponseLoginErrorNetwork serverErrorResponse;
	}
}
