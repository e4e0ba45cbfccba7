using System.Linq;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.tutorial.controller.services;
using com.elroria.dallaBex;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests {
    [Collection("game")]
    public class TutorialTests {
        private readonly GameFixture game;
        public TutorialTests(GameFixture game) { this.game = game; }

        /// <summary>Chapter 1 (the first battle) can't be walked yet: its first camera move needs the map's tile grid, which
        /// MapMediator builds and the host doesn't mediate. Past it, the base's chapter 3 shows the advisor's dialog on the
        /// tutorial panel; tapping its OK finishes the chapter.</summary>
        [Fact]
        public void BaseChapterShowsTheAdvisorAndFinishesOnItsOk() {
            PastChapterOne();
            ITutorialService tutorial = game.Get<ITutorialService>();
            Assert.False(tutorial.IsChapterFinished(3));
            Assert.True(Frames.Until(() => TutorialPanelView.Instance != null && Advisor() != null
                && Advisor().Message.Text == "tutorialDialog_tutorial_110" && Advisor().FooterButtons.interactable, 30));
            Host.Program.Run("click ButtonOk");
            Assert.True(Frames.Until(() => tutorial.IsChapterFinished(3), 10));
        }

        private static TutorialCharacterDialog Advisor() {
            return Object.FindObjectsOfType<TutorialCharacterDialog>().FirstOrDefault(d => d.gameObject.activeInHierarchy);
        }

        /// <summary>The console marks chapter 1 seen and restarts, as the other tests do.</summary>
        private void PastChapterOne() {
            Assert.True(WaitPlaying());
            if (game.Get<ITutorialService>().IsChapterFinished(1)) return;
            var before = game.Main;
            Host.Program.Run("console tutSkipTill 1");
            Assert.True(Frames.Until(() => { Host.Program.ResetIfRequested(); return game.Main != null && game.Main != before; }));
            Assert.True(WaitPlaying());
        }

        private bool WaitPlaying() {
            string[] startup = { "Main", "TransitionScene", "ResetScene" };
            return Frames.Until(() => {
                Host.Program.ResetIfRequested();
                return game.Main != null && game.Get<IDallaBex>() != null && game.Get<IDallaBex>().IsLoggedIn() && !startup.Contains(SceneManager.GetActiveScene().name)
                    && !game.Get<ISceneModel>().IsLoading;
            }, 60);
        }
    }
}
