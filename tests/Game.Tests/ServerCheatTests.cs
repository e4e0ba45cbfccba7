/*
 * Types the debug console's server cheats against the in-process game server and checks both
 * sides: the client services the game reads, and the server's own player state read through Peek.
 * Each test collects the confirmation statuses the client raises for the cheats it sent. It
 * expects OK for valid targets and a validation error for an id or name the server refuses. All
 * tests share one player, so changes carry into later tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.entities;
using com.elroria.network.enums;
using Stubs.GameServer;
using Xunit;

namespace Game.Tests {
    /// <summary>The debug console's server cheats (saga map, quests, defense, attack), typed on the console and answered by the
    /// server stand-in; each family also refuses a wrong id.</summary>
    [Collection("game")]
    public class ServerCheatTests {
        /// <summary>
        /// Tower1 and Tower2 are the same tower at levels 1 and 2; the level-2 cheat turns one into
        /// the other.
        /// </summary>
        private const int Level1 = 115001001, Level2 = 115001002, FirstVictoryQuest = 123000001;
        private const int Tower1 = 105005001, Tower2 = 105005002, HeavyTower = 105005201, Gate = 105005101;
        private const ServerCommandStatus Ok = ServerCommandStatus.OK, Refused = ServerCommandStatus.ValidationError;
        private readonly GameFixture game;
        private readonly GameServer server;
        private readonly int me;

        public ServerCheatTests(GameFixture game) {
            this.game = game;
            Assert.True(game.WaitPlaying());
            server = game.Servers.Game;
            // The own player's entity id, used as the key into the server's Players map in Own.
            me = game.Get<IGameEntityService>().GetOwnPlayer().GameEntityToken.EntityId;
        }

        private T Own<T>(Func<PlayerState, T> look) { return server.Peek(w => look(w.Players[me])); }

        /// <summary>Runs a console line and returns the answers to the cheats it sends (as many as expected).</summary>
        private List<ServerCommandStatus> Console(string line, int cheats = 1) {
            List<ServerCommandStatus> answers = new List<ServerCommandStatus>();
            // Holding the delegate in a variable lets RemoveListener take off the same instance
            // that was added.
            Action<ServerCommandStatus> listener = answers.Add;
            SendServerCheatConfirmSignal confirm = game.Get<SendServerCheatConfirmSignal>();
            confirm.AddListener(listener);
            try {
                Host.Program.Run("console " + line);
                // Waits up to 15 seconds, for one answer per cheat sent, so callers pass the
                // expected count when one line sends several.
                Assert.True(Frames.Until(() => answers.Count >= cheats, 15), "no answer to console " + line);
            } finally { confirm.RemoveListener(listener); }
            return answers;
        }

        [Fact]
        public void SagaMapCheatsOpenEveryLevelAndLockThemAgain() {
            ISagaMapService saga = game.Get<ISagaMapService>();
            Assert.Equal(Ok, Console("UnlockAllSagaMap").Single());
            Assert.True(Frames.Until(() => saga.GetSagaMapLevel(Level2).IsUnlocked));
            Assert.Equal(Ok, Console("LockAllSagaMap").Single());
            Assert.Equal(0, Own(p => p.SagaStars.Count));
            Assert.False(saga.GetSagaMapLevel(Level2).IsUnlocked);
            Assert.Equal(Ok, Console("UnlockSagaLevel 1 2").Single());
            Assert.True(Frames.Until(() => saga.GetSagaMapLevel(Level2).IsUnlocked));
            // Unlocking level 2 leaves the server holding a first star entry of 1 for level 1.
            Assert.Equal(1, Own(p => p.SagaStars[Level1][0]));
            Assert.Equal(Refused, Console("UnlockSagaLevel 1 2 hard").Single());   // the second level has no hard difficulty
        }

        [Fact]
        public void QuestCheatCompletesTheQuestForItsReward() {
            IQuestService quests = game.Get<IQuestService>();
            Assert.Equal(Ok, Console("qDone " + FirstVictoryQuest).Single());
            Assert.True(Frames.Until(() => quests.GetQuest(FirstVictoryQuest) != null && quests.GetQuest(FirstVictoryQuest).IsComplete));
            Assert.Equal(2, Own(p => p.Quests.Single(q => q.QuestId == FirstVictoryQuest).State));
            Assert.Equal(Refused, Console("qDone 123000099").Single());
        }

        [Fact]
        public void DefenseCheatsUpgradeAndAddDefenseBuildings() {
            List<BuildingEntity> defenses = game.Get<IGameEntityService>().GetOwnPlayer().PlayerBase.DefenseBuildings;
            int towers = defenses.Count(b => b.BuildingLevelId == Tower1);
            // Every building named "tower": the towers go to level 2; the heavy tower has none and is refused. Then back.
            int named = defenses.Count(b => game.Get<IStaticDataService>().GetItemVo(b.BuildingLevelId).Name.ToLower().Contains("tower"));
            // Every building whose item name contains "tower" (case-insensitive through ToLower)
            // gets its own cheat and answer. For example, two level-1 towers and one heavy tower
            // give three answers: two OK and one refused.
            List<ServerCommandStatus> answers = Console("SetDefenseLevel 2 tower", named);
            Assert.Equal(towers, answers.Count(s => s == Ok));
            Assert.Contains(Refused, answers);
            Assert.True(Frames.Until(() => defenses.Count(b => b.BuildingLevelId == Tower2) == towers));
            Assert.Equal(towers, Own(p => p.DefenseBuildings.Count(b => b.LevelId == Tower2)));
            // Puts the towers back to level 1 for later tests that count them, awaiting one answer
            // per upgraded tower.
            Console("SetDefenseLevel 1 tower2", towers);
            Assert.True(Frames.Until(() => defenses.Count(b => b.BuildingLevelId == Tower1) == towers));

            // A heavy tower more (the tower stock stays as the defense tests count it).
            int heavy = defenses.Count(b => b.BuildingLevelId == HeavyTower);
            Assert.Equal(Ok, Console("AddDefense " + HeavyTower).Single());
            Assert.True(Frames.Until(() => defenses.Count(b => b.BuildingLevelId == HeavyTower) == heavy + 1));
            // The defense storage total counts the added building as well.
            Assert.Equal(heavy + 1, game.Get<IDefenseService>().GetDefenseStorageItem(HeavyTower).TotalAmount);
            Assert.Equal(Refused, Console("AddDefense " + Gate).Single());
        }

        [Fact]
        public void AttackCheatMatchesThePlayerNamed() {
            int other = server.AddOfflinePlayer("Target", 1);
            // The cheat takes a player name, read from the server so it matches what
            // AddOfflinePlayer stored.
            Assert.Equal(Ok, Console("AttackPlayer " + server.Peek(w => w.Players[other].Name)).Single());
            Assert.Equal(other, Own(p => p.PvpOpponentId));
            Assert.Equal(Refused, Console("AttackPlayer Nobody").Single());
        }
    }
}
