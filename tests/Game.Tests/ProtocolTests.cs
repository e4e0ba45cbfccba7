using Com.Quabeto.Core.Protocol.Player;
using Xunit;

namespace Game.Tests {
    public class ProtocolTests {
        [Fact]
        public void LoginRequestRoundTripsThroughTheWireFormat() {
            LoginRequestMsg sent = new LoginRequestMsg { NameOrMail = "player", Password = "secret", Language = "en", AccountId = 1234567890123L };
            LoginRequestMsg read = LoginRequestMsg.Deserialize(LoginRequestMsg.SerializeToBytes(sent));
            Assert.Equal("player", read.NameOrMail);
            Assert.Equal("secret", read.Password);
            Assert.Equal("en", read.Language);
            Assert.Equal(1234567890123L, read.AccountId);
        }
    }
}
