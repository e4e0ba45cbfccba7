using System.Net;
using System.Net.Sockets;
using com.elroria.actionRTS.contexts.main.startup.commands.core;
using com.elroria.actionRTS.environment.impl;
using com.elroria.environment.environments;
using Core.Modularity;
using Core.Net;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using Xunit;

namespace Game.Tests {
    public class CoreModulesTests {
        public class InitSignal : Signal { }
        public class ModulesReadyCommand : Command {
            public static bool Ran;
            public override void Execute() { Ran = true; }
        }

        [Fact]
        public void CoreModulesInitReleasesWhenReadyAndTheSocketDeliversFramedCommands() {
            MVCSContext context = new TestContext(c => {
                c.injectionBinder.Bind<IEnvironment>().To<PreClientEnvironment>().ToSingleton();
                c.commandBinder.Bind<InitSignal>().To<CoreModulesInitCommand>().To<ModulesReadyCommand>().InSequence();
            });
            context.injectionBinder.GetInstance<InitSignal>().Dispatch();
            Assert.True(Frames.Until(() => ModulesReadyCommand.Ran));

            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            ISocketService socket = Modularity.GetService<ISocketService>();
            BinaryServerCommand received = null;
            socket.OnMessageReceivedHandler += message => received = message;
            socket.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            using (TcpClient server = listener.AcceptTcpClient()) {
                // A frame: body length, command number (both 4 bytes, big-endian), then the body.
                server.GetStream().Write(new byte[] { 0, 0, 0, 2, 0, 0, 3, 0xF4, 0x0A, 0x00 });
                Assert.True(Frames.Until(() => received != null));
            }
            listener.Stop();
            Assert.Equal(1012, received.CommandID);
            Assert.Equal(new byte[] { 0x0A, 0x00 }, received.Payload);
            socket.Disconnect();
        }
    }
}
