/*
 * Holds a local command status beside the server's registration response, as public fields with no
 * logic.
 */
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using com.elroria.network.enums;
namespace com.elroria.network.vos{
    public class NetworkRegisterPlayerConfirmVO {
        public ServerCommandStatus localStatus;
	    public ResponseRegistrationNetwork serverResponse;
	}
}
