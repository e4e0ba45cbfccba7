using System.Linq;
using com.elroria.actionRTS.contexts.basemanagement.startup;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests {
    /// <summary>PvP, inbox and back, played through the running game.</summary>
    [Collection("game")]
    public class PvpInboxTests {
        private readonly GameFixture game;
        public PvpInboxTests(GameFixture game) { this.game = game; }

        /// <summary>Locked PvP (the shared test player stays below level 3): the main menu's matchmaking button shows the
        /// level requirement as an alert.</summary>
        [Fact]
        public void LockedPvpShowsTheLevelRequirement() {
            game.PastChapterOne();
            Assert.True(Frames.Until(() => BaseManagementContextEntryPoint.Instance != null && Clicked("MatchmakingButton"), 60), "no main menu");
            Assert.True(Frames.Until(() => Texts().Contains("Requires player level 3")), "no level alert");
        }

        private static string[] Texts() { return UnityEngine.Object.FindObjectsOfType<Text>().Select(t => t.text).ToArray(); }

        private static bool Clicked(string button) {
            bool live = UnityEngine.Object.FindObjectsOfType<Button>().Any(b => b.enabled && b.gameObject.name == button);
            if (live) Host.Program.Run("click " + button);
            return live;
        }
    }
}
