using System.Linq;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.ui;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.views;
using com.elroria.actionRTS.contexts.basemanagement.startup;
using com.elroria.actionRTS.contexts.main.cheats.view.signals;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.navigation.controller.services;
using Gen.Com.Elroria.Rts.Highscores;
using strange.extensions.context.impl;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests {
    /// <summary>PvP and the inbox, played through the running game as a player taps.</summary>
    [Collection("game")]
    public class PvpInboxTests {
        private readonly GameFixture game;
        public PvpInboxTests(GameFixture game) { this.game = game; }

        private IInboxService Inbox { get { return game.Get<IInboxService>(); } }

        /// <summary>Locked PvP (the shared test player stays below level 3): the main menu's matchmaking button shows the
        /// level requirement as an alert.</summary>
        [Fact]
        public void LockedPvpShowsTheLevelRequirement() {
            game.PastChapterOne();
            Assert.True(Frames.Until(() => BaseManagementContextEntryPoint.Instance != null && Clicked("MatchmakingButton"), 60), "no main menu");
            Assert.True(Frames.Until(() => Texts(null).Contains("Requires player level 3")), "no level alert");
        }

        /// <summary>The inbox lists the battle reports; delete is offered only with a message checked, and deletes the
        /// checked one on the server and from the list.</summary>
        [Fact]
        public void InboxDeletesTheCheckedMessage() {
            game.PastChapterOne();
            Assert.True(Frames.Until(() => BaseManagementContextEntryPoint.Instance != null, 60), "no base");
            if (Inbox.GetAllMessages().Count == 0) RetreatFromPvp();
            int messages = Inbox.GetAllMessages().Count;
            Assert.True(Frames.Until(() => Clicked("InboxButton"), 60), "no main menu");
            Assert.True(Frames.Until(() => Rows().Length == messages), "inbox rows");
            Button delete = UnityEngine.Object.FindObjectOfType<InboxDialogView>().GetComponentsInChildren<Button>().Single(b => b.name == "DeleteMessageButton");
            Assert.False(delete.interactable);   // nothing checked: nothing to delete

            Rows()[0].isOn = true;
            Assert.True(delete.interactable);
            Click("DeleteMessageButton");
            Assert.True(Frames.Until(() => Inbox.GetAllMessages().Count == messages - 1 && Rows().Length == messages - 1), "not deleted");
            Assert.False(delete.interactable);
        }

        /// <summary>A match against an opponent of another level: the enemy-found dialog takes the unit cap the server
        /// sends with the opponent (the player's own level's), not one from the opponent's level.</summary>
        [Fact]
        public void TheEnemyFoundDialogTakesTheServersUnitCap() {
            game.PastChapterOne();
            Assert.True(Frames.Until(() => BaseManagementContextEntryPoint.Instance != null, 60), "no base");
            int ownLevel = game.Get<IGameEntityService>().GetOwnPlayer().GetCurrentLevel();
            Assert.NotEqual(3, ownLevel);
            Host.Program.Run("console AttackPlayer " + game.Servers.Game.AddOfflinePlayer("Rival", 3));
            EnemyFoundDialogView dialog = null;
            Assert.True(Frames.Until(() => (dialog = UnityEngine.Object.FindObjectOfType<EnemyFoundDialogView>()) != null, 15), "no enemy found");
            Assert.Equal(game.Get<IStaticDataService>().GetAllowedUnitAmountForPlayerLevel(ownLevel), dialog.AllowedUnitAmount);
            Click("EnemyFoundDialogView.CloseButton");
            Assert.True(Frames.Until(() => UnityEngine.Object.FindObjectOfType<EnemyFoundDialogView>() == null), "dialog not closed");
        }

        /// <summary>Back (Escape) while a navigation step runs (the shared player's tutorial chapter past the first) does
        /// nothing: the open inbox stays; its own back button closes it.</summary>
        [Fact]
        public void BackDuringANavigationStepKeepsTheDialog() {
            game.PastChapterOne();
            Assert.True(Frames.Until(() => BaseManagementContextEntryPoint.Instance != null && Clicked("InboxButton"), 60), "no main menu");
            Assert.True(Frames.Until(() => UnityEngine.Object.FindObjectOfType<InboxDialogView>() != null), "no inbox");
            Assert.NotNull(game.Get<INavigationHandlerService>().CurrentStep);
            Host.Program.Run("back");
            Frames.Until(() => false, 0.5);
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<InboxDialogView>());
            Click("InboxDialogView.BackButton");
            Assert.True(Frames.Until(() => UnityEngine.Object.FindObjectOfType<InboxDialogView>() == null), "inbox not closed");
        }

        /// <summary>A PvP battle left by retreat (its confirmation's Yes) leaves a report; back to the base.</summary>
        private void RetreatFromPvp() {
            if (game.Servers.Game.PlayerCount == 1) game.Get<FillHighscoreCheatSignal>().Dispatch(DataHighscoresNetwork.DataHighscoresType.PvpPoints);
            Assert.True(Frames.Until(() => game.Servers.Game.PlayerCount > 1));
            ((MVCSContext)BaseManagementContextEntryPoint.Instance.context).injectionBinder.GetInstance<OpenMatchmakingDialogSignal>().Dispatch();
            foreach (string button in new[] { "FindEnemyButton", "StartBattleButton", "RetreatButton", "Yes", "ButtonGoToBase" })
                Assert.True(Frames.Until(() => Clicked(button), 60), "no " + button);
            Assert.True(Frames.Until(() => Inbox.GetAllMessages().Count > 0 && BaseManagementContextEntryPoint.Instance != null, 60), "no report");
        }

        private static Toggle[] Rows() {
            return UnityEngine.Object.FindObjectsOfType<Toggle>().Where(t => t.enabled && t.transform.parent.name == "template(Clone)").ToArray();
        }

        private static string[] Texts(Button b) {
            return (b == null ? UnityEngine.Object.FindObjectsOfType<Text>() : b.GetComponentsInChildren<Text>()).Select(t => t.text).ToArray();
        }

        private static void Click(string button) { Host.Program.Run("click " + button); }

        /// <summary>Clicks the button (by name or text) once it is shown.</summary>
        private static bool Clicked(string button) {
            bool live = UnityEngine.Object.FindObjectsOfType<Button>().Any(b => b.enabled && b.interactable && (b.gameObject.name == button || Texts(b).Contains(button)));
            if (live) Click(button);
            return live;
        }
    }
}
