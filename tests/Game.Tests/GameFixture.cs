using System;
using System.IO;
using com.elroria.actionRTS.contexts.main;
using com.elroria.actionRTS.contexts.main.startup;
using Stubs.GameServer;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests {
    /// <summary>The game started once for the tests, as the host starts it: server stand-ins, the main context, the first scene.</summary>
    public class GameFixture : IDisposable {
        public readonly LocalGameServers Servers;
        public readonly string State = Path.Combine(Path.GetTempPath(), "game-tests-" + Path.GetRandomFileName());
        public readonly bool Started;
        /// <summary>Players on the server once the first start is done (tests add others later).</summary>
        public readonly int PlayersAtStart;

        public GameFixture() {
            string root = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "data", "Resources"))) root = Path.GetDirectoryName(root);
            Servers = Host.Program.Boot(root, State);
            Started = Frames.Until(() => Main != null && Main.IsReady && FirstSceneLoaded, 120);
            PlayersAtStart = Servers.Game.PlayerCount;
        }

        public MainContext Main { get { return MainContextEntryPoint.Instance == null ? null : MainContextEntryPoint.Instance.mainContext; } }

        private static bool FirstSceneLoaded {
            get { string scene = SceneManager.GetActiveScene().name; return scene != "Main" && scene != "TransitionScene"; }
        }

        public T Get<T>() { return Main.injectionBinder.GetInstance<T>(); }

        public void Dispose() { Servers?.Dispose(); }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }
}
