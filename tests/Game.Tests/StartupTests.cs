/*
 * Checks, through the shared fixture, what the game's first start left behind and what survives a
 * restart: the single registered player and the stored login, an item in the balancing model, a
 * tracking event queued across a self-restart, and the language a performance snapshot carries.
 * All tests run on the one running game, so the restart in one of them changes the state the
 * others see.
 */
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.sqlite;
using com.elroria.assetbundle.locale.model;
using com.elroria.gameEntity.model;
using com.elroria.Tracking.signals;
using com.elroria.Tracking.utils;
using Elroria.Core.Tracking;
using Xunit;

namespace Game.Tests {
    [Collection("game")]
    public class StartupTests {
        private readonly GameFixture game;
        public StartupTests(GameFixture game) { this.game = game; }

        [Fact]
        public void FirstStartRegistersSyncsAndKeepsTheLoginOnTheDevice() {
            Assert.True(game.Started);
            Assert.Equal(1, game.PlayersAtStart);
            // The connection is closed and opened anew, so the login is read back through a fresh
            // connection and not one left over from the start.
            SQLiteUtils.CloseConnection();
            SQLiteUtils.OpenConnection();
            PlayerLocalData login = game.Get<IPlayerDAO>().GetPlayerLoginInfo();
            Assert.True(login.PlayerId > 0);
            Assert.False(string.IsNullOrEmpty(login.Password));
        }

        [Fact]
        public void ShippedItemsAreInTheBalancingModel() {
            Assert.True(game.Started);
            IBuildingItemNodeVO headquarter = game.Get<BalancingModel>().GetItemVO<IBuildingItemNodeVO>(104001001);
            Assert.Equal("headquarter", headquarter.Name);
        }

        /// <summary>A funnel event queued just before the game restarts itself reaches the collector afterwards: the core
        /// modules' hidden object outlives the restart with the tracking queue, and the new start reuses its modules.</summary>
        [Fact]
        public void FunnelEventQueuedBeforeARestartIsSentAfterIt() {
            Assert.True(game.WaitPlaying());
            ITrackingService tracking = game.Get<ITrackingService>();
            game.Get<TrackClientFunnelSignal>().Dispatch("APP_GOES_BACKGROUND");
            // Events already sent plus those still queued, the one just dispatched included: with
            // 3 sent and 2 queued, the test waits until at least 5 are sent.
            int due = tracking.Stats.EventsSent + tracking.QueuedEventsCount;
            game.Restart("RestartApp");
            Assert.True(game.WaitPlaying());
            // The restarted game injects the very same tracking service instance, which is how its
            // queue carries over.
            Assert.Same(tracking, game.Get<ITrackingService>());
            Assert.True(Frames.Until(() => tracking.Stats.EventsSent >= due));
        }

        /// <summary>A performance snapshot reports the game's language code (the locale's first part), not its country.</summary>
        [Fact]
        public void PerformanceSnapshotReportsTheLanguageCode() {
            Assert.True(game.WaitPlaying());
            InGamePerformance snapshot = new InGamePerformance();
            game.Get<ITrackingInfoFiller<InGamePerformance>>().AddTrackingInfo(snapshot);
            Assert.Equal(game.Get<ILocaleModel>().CurrentLanguageCode, snapshot.Lang);
        }
    }
}
