/*
 * Checks that registration messages survive serialization. A request is written to bytes and read
 * back with its own deserializer. A response is read back through the server command map, which
 * has to pick the response type from the registration command number alone.
 */
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using Gen.Com.Elroria.Rts.Commands.Requests;
using Gen.Com.Elroria.Rts.Utils;
using Xunit;

namespace Game.Tests {
    public class ProtocolTests {
        [Fact]
        public void RegistrationRequestAndResponseRoundTripByCommandNumber() {
            RequestRegistrationNetwork request = new RequestRegistrationNetwork { RequestId = 7, Password = "secret", AccountId = 1234567890123L, Language = "en" };
            RequestRegistrationNetwork readRequest = RequestRegistrationNetwork.Deserialize(RequestRegistrationNetwork.SerializeToBytes(request));
            Assert.Equal(7, readRequest.RequestId);
            Assert.Equal("secret", readRequest.Password);
            Assert.Equal(1234567890123L, readRequest.AccountId);

            ResponseRegistrationNetwork response = new ResponseRegistrationNetwork {
                RequestId = 7, PlayerId = 42,
                StatusCode = new DataStatusCodeNetwork { Value = DataStatusCodeNetwork.DataStatusCodeType.INVALID_PASSWORD }
            };
            int command = (int)DataNetworkCommandNetwork.DataNetworkCommandType.Registration;
            // IsType fails unless the map returns a ResponseRegistrationNetwork, so a wrong type
            // for this command number fails here rather than as a cast error later.
            ResponseRegistrationNetwork read = Assert.IsType<ResponseRegistrationNetwork>(
                ServerCommandMapUtil.DeserializeByServerCommand(command, ResponseRegistrationNetwork.SerializeToBytes(response)));
            Assert.Equal(7, read.RequestId);
            Assert.Equal(42, read.PlayerId);
            Assert.Equal(DataStatusCodeNetwork.DataStatusCodeType.INVALID_PASSWORD, read.StatusCode.Value);
        }
    }
}
