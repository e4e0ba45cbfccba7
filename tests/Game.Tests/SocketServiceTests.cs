/*
 * Connects the socket service to a loopback listener on a free port and checks its framing both
 * ways. It verifies the bytes written for one command, and how the peer's bytes are split into
 * received commands, which are raised while OnFrameUpdate is pumped.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Core.Net;
using Xunit;

namespace Game.Tests {
    public class SocketServiceTests {
        [Fact]
        public void FramesCommandsBothWaysAndRaisesReceivedOnesOnTheFrame() {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            SocketService socket = new SocketService();
            List<BinaryServerCommand> received = new List<BinaryServerCommand>();
            socket.OnMessageReceivedHandler += received.Add;
            socket.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            using (TcpClient server = listener.AcceptTcpClient()) {
                NetworkStream stream = server.GetStream();
                socket.Send(new BinaryServerCommand(1013, new byte[] { 0x08, 0x01 }));
                // Ten bytes are the whole frame: 8 header bytes plus the 2-byte body.
                Assert.True(Frames.Until(() => { socket.OnFrameUpdate(1f / 30f); return server.Available >= 10; }));
                byte[] sent = new byte[server.Available];
                stream.Read(sent, 0, sent.Length);
                // Body length and command number, 4 bytes big-endian each, then the protobuf body.
                Assert.Equal(new byte[] { 0, 0, 0, 2, 0, 0, 3, 0xF5, 0x08, 0x01 }, sent);

                // Two frames in one write: command 1012 with a 2-byte body, then command 86 with
                // length 0, which must yield an empty payload.
                stream.Write(new byte[] { 0, 0, 0, 2, 0, 0, 3, 0xF4, 0x0A, 0x00, 0, 0, 0, 0, 0, 0, 0, 86 });
                Assert.True(Frames.Until(() => { socket.OnFrameUpdate(1f / 30f); return received.Count == 2; }));
            }
            listener.Stop();
            Assert.Equal(1012, received[0].CommandID);
            Assert.Equal(new byte[] { 0x0A, 0x00 }, received[0].Payload);
            Assert.Equal(86, received[1].CommandID);
            Assert.Empty(received[1].Payload);
            socket.Disconnect();
        }
    }
}
