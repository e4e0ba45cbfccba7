using System;
using System.IO;
using System.Linq;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.teachings.controller.services;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.tutorial.controller.services;
using com.elroria.dallaBex;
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

        /// <summary>Runs a debug console line that restarts the app; returns once the new main context exists.</summary>
        public MainContext Restart(string line) {
            MainContext before = Main;
            Host.Program.Run("console " + line);
            Assert.True(Frames.Until(() => { Host.Program.ResetIfRequested(); return Main != null && Main != before; }));
            return Main;
        }

        /// <summary>Frames (with the host's reset) until the game is logged in and a scene after startup is loaded.</summary>
        public bool WaitPlaying() {
            string[] startup = { "Main", "TransitionScene", "ResetScene" };
            return Frames.Until(() => {
                Host.Program.ResetIfRequested();
                return Main != null && Get<IDallaBex>() != null && Get<IDallaBex>().IsLoggedIn() && !startup.Contains(SceneManager.GetActiveScene().name)
                    && !Get<ISceneModel>().IsLoading;
            }, 60);
        }

        /// <summary>Most jobs are played past the tutorial's first chapter (its battle): the console marks it seen and
        /// restarts (until then a restart registers anew: the tutorial wipes the stored login).</summary>
        public void PastChapterOne() {
            Assert.True(WaitPlaying());
            if (Get<ITutorialService>().IsChapterFinished(1)) return;
            Restart("tutSkipTill 1");
            Assert.True(WaitPlaying());
        }

        /// <summary>In the base, past the whole tutorial (the console skips it and restarts) and any teaching that blocks it.</summary>
        public void InTheBase() {
            Assert.True(WaitPlaying());
            if (!Get<ITutorialService>().TutorialFinished()) {
                Restart("tutSkip");
                Assert.True(WaitPlaying());
            }
            // A teaching that blocks the base (its event icons, dialogs), which other tests left running, is marked seen.
            bool blocked = Get<ITeachingsService>().HasActiveBlockerTeaching();
            if (blocked) Host.Program.Run("console teachSkip");
            if (blocked || Get<ISceneModel>().ActiveScene != SceneEnum.BaseManagement) {
                Host.Program.Run("console GoToBase");
                Assert.True(Frames.Until(() => !Get<ISceneModel>().IsLoading && Get<ISceneModel>().ActiveScene == SceneEnum.BaseManagement, 60));
            }
            Assert.False(Get<ITeachingsService>().HasActiveBlockerTeaching());
            // Dialogs other tests left open (a completed quest's, say) are closed, as the player would.
            Get<CloseAllDialogsSignal>().Dispatch();
        }

        public void Dispose() { Servers?.Dispose(); }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }
}
