/*
 * Tests login, reconnect and reload against the fixture's game server. Most tests first note the
 * player id and how many logins the server has accepted. They then restart, refuse a login or drop
 * the connection, wait until the game is playing again, and check the new tail of accepted logins.
 * Drops come from the server (`DisconnectAll`) or from the `console disconnect` command. A reload
 * is pumped by calling `Host.Program.ResetIfRequested` inside `Frames.Until` and is detected by
 * `game.Main` becoming a different `MainContext`. All tests share one `GameFixture`, so each one
 * ends logged in so the next test can start from that state.
 */
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.contexts.main;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.tutorial.controller.services;
using com.elroria.dallaBex;
using com.elroria.dallaBex.controller.commands;
using com.elroria.network.enums;
using com.elroria.network.messageInterception;
using com.elroria.network.messageInterception.enums;
using com.elroria.network.messageInterception.signals;
using com.elroria.network.signals;
using com.elroria.network.vos;
using Extensions.External.DallaBex.messageHandling.signals;
using SilentOrbit.ProtocolBuffers;
using Xunit;
using Cmd = Gen.Com.Elroria.Rts.Commands.Data.DataNetworkCommandNetwork.DataNetworkCommandType;
using Code = Gen.Com.Elroria.Rts.Commands.Data.DataStatusCodeNetwork.DataStatusCodeType;

namespace Game.Tests {
    /// <summary>Later starts, a refused login and lost connections. Each test restarts the game through its own paths
    /// (the debug console, the reset scene) and leaves it logged in as the same player.</summary>
    [Collection("game")]
    public class ConnectionTests {
        /// <summary>
        /// xUnit hands every class in the "game" collection the same fixture instance, so the
        /// running game, its servers and its saved player data carry over from test to test.
        /// </summary>
        private readonly GameFixture game;
        public ConnectionTests(GameFixture game) { this.game = game; }

        [Fact]
        public void SecondStartPastChapterOneLogsTheSamePlayerIn() {
            Assert.True(game.WaitPlaying());
            // Snapshot taken before the restart. `Skip(logins)` later keeps only the logins
            // accepted after this point. For example, with 4 logins accepted so far, `Skip(4)`
            // leaves just the new ones. One entry equal to `id` then means exactly one new login,
            // by the same player.
            int id = Login.PlayerId, players = game.Servers.Game.PlayerCount, logins = game.Servers.Game.AcceptedLogins.Length;
            // The console marks chapter 1 seen, as finishing it does, and restarts the app.
            game.Restart("tutSkipTill 1");
            Assert.True(game.WaitPlaying());
            Assert.True(game.Get<ITutorialService>().IsChapterFinished(1));
            Assert.Equal(id, Login.PlayerId);
            // An unchanged player count means the restart registered no new account.
            Assert.Equal(players, game.Servers.Game.PlayerCount);
            Assert.Equal(new[] { id }, game.Servers.Game.AcceptedLogins.Skip(logins));
        }

        [Fact]
        public void RefusedLoginReachesTheFailSignalThreeTimesAndRegistersNoOne() {
            game.PastChapterOne();
            PlayerLocalData login = Login;
            // The level-up value is kept so the end of the test can write it back.
            int players = game.Servers.Game.PlayerCount, seenLevelUp = game.Get<IPlayerDAO>().GetLastSeenLevelUp();
            // Collects every confirm VO that the fail signal dispatches.
            List<NetworkLoginConfirmVO> refused = new List<NetworkLoginConfirmVO>();
            // The console's support login stores an id and password and restarts.
            game.Restart("Acc " + login.PlayerId + " not-" + login.Password + " \"\"");
            // The restarted context binds a new fail signal, so the listener is added only once
            // that signal can be fetched.
            Assert.True(Frames.Until(() => game.Get<ClientLoggingInFailSignal>() != null));
            game.Get<ClientLoggingInFailSignal>().AddListener(refused.Add);
            // The wait ends when the client has gone to Disconnected and at least one refusal has
            // arrived. The count check below then requires three refusals in total before the
            // client gives up.
            Assert.True(Frames.Until(() => game.Get<IDallaBex>().State == DallaBexState.Disconnected && refused.Count > 0, 60));
            Assert.Equal(3, refused.Count);
            Assert.All(refused, vo => Assert.Equal(Code.INVALID_PASSWORD, vo.serverResponse.StatusCode.Value));
            // No account was created by the refused attempts.
            Assert.Equal(players, game.Servers.Game.PlayerCount);

            // Logging in again with the right password restores the state that later tests rely
            // on.
            game.Restart("Acc " + login.PlayerId + " " + login.Password + " \"\"");
            Assert.True(game.WaitPlaying());
            Assert.Equal(login.PlayerId, game.Servers.Game.AcceptedLogins.Last());
            game.Get<IPlayerDAO>().SaveLastSeenLevelUp(seenLevelUp);   // the support login set it to 99
        }

        [Fact]
        public void ConnectionLostWhenLoggedInReloadsTheGameAndLogsTheSamePlayerIn() {
            game.PastChapterOne();
            int id = Login.PlayerId, logins = game.Servers.Game.AcceptedLogins.Length;
            List<DisconnectReason> reasons = new List<DisconnectReason>();
            game.Get<ClientDisconnectedSignal>().AddListener(reasons.Add);
            // A reload builds a new `MainContext`, so keeping the current one lets the wait below
            // detect the reload.
            MainContext before = game.Main;
            game.Servers.Game.DisconnectAll();
            // The reset requested after the drop runs only when the host calls `ResetIfRequested`,
            // so the loop calls it on every frame until `game.Main` changes.
            Assert.True(Frames.Until(() => { Host.Program.ResetIfRequested(); return game.Main != before; }));
            // A server-side drop reaches the signal exactly once, with reason `Unknown`.
            Assert.Equal(new[] { DisconnectReason.Unknown }, reasons);
            Assert.True(game.WaitPlaying());
            Assert.Equal(new[] { id }, game.Servers.Game.AcceptedLogins.Skip(logins));
        }

        [Fact]
        public void DisconnectFromTheConsoleReloadsAtTheNextSceneChangeAndLogsTheSamePlayerIn() {
            game.PastChapterOne();
            int id = Login.PlayerId, logins = game.Servers.Game.AcceptedLogins.Length;
            MainContext before = game.Main;
            Host.Program.Run("console disconnect");
            // The console command disconnects at once: the state is checked without running any
            // frames.
            Assert.Equal(DallaBexState.Disconnected, game.Get<IDallaBex>().State);
            // Requesting a scene change while disconnected is what triggers the reload.
            game.Get<LoadSceneSignal>().Dispatch(SceneEnum.SagaMap, new Dictionary<string, object>(), false);
            Assert.True(Frames.Until(() => { Host.Program.ResetIfRequested(); return game.Main != before; }));
            Assert.True(game.WaitPlaying());
            Assert.Equal(new[] { id }, game.Servers.Game.AcceptedLogins.Skip(logins));
        }

        [Fact]
        public void ConnectionLostDuringLoginReconnectsWithoutReload() {
            game.PastChapterOne();
            int id = Login.PlayerId, logins = game.Servers.Game.AcceptedLogins.Length;
            // `Restart` returns the new main context. It is compared at the end to show that the
            // drop caused no second reload.
            MainContext context = game.Restart("RestartApp");
            List<DisconnectReason> reasons = new List<DisconnectReason>();
            // Dropped before the login is sent: a login answer already on its way would log in first.
            DallaBexState[] connecting = { DallaBexState.RequestingZoneSelection, DallaBexState.CheckingClientVersion };
            // Polls until the connection object exists and is in one of the two states before the
            // login is sent.
            Assert.True(Frames.Until(() => game.Get<IDallaBex>() != null && connecting.Contains(game.Get<IDallaBex>().State), 60));
            game.Get<ClientDisconnectedSignal>().AddListener(reasons.Add);
            game.Servers.Game.DisconnectAll();
            Assert.True(game.WaitPlaying());
            // The same context means the client reconnected inside it rather than rebuilding the
            // game.
            Assert.Same(context, game.Main);
            Assert.Equal(new[] { DisconnectReason.Unknown }, reasons);
            Assert.Equal(new[] { id }, game.Servers.Game.AcceptedLogins.Skip(logins));
        }

        /// <summary>A reply whose callback sends a follow-up under the same request id (the id-less ping) leaves the
        /// follow-up waiting, and the server's answer then reaches it.</summary>
        [Fact]
        public void ReplyCallbackThatPingsKeepsThePingWaitingForItsAnswer() {
            game.PastChapterOne();
            ServerMessageInterceptionModel interceptions = game.Get<ServerMessageInterceptionModel>();
            // Waits until nothing is registered under request id 0, so the registration below is
            // the only one there.
            Assert.True(Frames.Until(() => interceptions.GetInterceptorForCommand(0) == null, 60));
            game.Get<RegisterServerMessageInterceptionSignal>().Dispatch(0, new PingOnReply(game.Get<PingPongSignal>()));
            // Feeds a `PingPong` message with an empty body, as if the server had sent it.
            // `PingOnReply` takes it, and its callback dispatches a new ping.
            game.Get<ServerMessageReceivedSignal>().Dispatch((int)Cmd.PingPong, new byte[0]);
            // After the reply, id 0 holds the `PingPongCommand` of the follow-up ping rather than
            // being cleared along with the answered request.
            Assert.IsType<PingPongCommand>(interceptions.GetInterceptorForCommand(0));
            // The server's pong to that ping then arrives and clears id 0.
            Assert.True(Frames.Until(() => interceptions.GetInterceptorForCommand(0) == null));
        }

        /// <summary>
        /// Test interceptor: it accepts any response and sends a ping from inside its reply
        /// callback.
        /// </summary>
        private class PingOnReply : IInterceptionReceiverCommand {
            private readonly PingPongSignal ping;
            public PingOnReply(PingPongSignal ping) { this.ping = ping; }
            public void InterceptionCallback(ServerMessageInterceptionStatus status, IProtoBuf response) { ping.Dispatch(60); }
            public bool IsTheExpectedResponseType(IProtoBuf response) { return true; }
        }

        /// <summary>
        /// Read anew on each use, so after a restart it reflects the player data that the new
        /// context loaded.
        /// </summary>
        private PlayerLocalData Login { get { return game.Get<IPlayerDAO>().GetPlayerLoginInfo(); } }
    }
}
