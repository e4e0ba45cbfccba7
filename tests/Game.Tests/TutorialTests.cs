using Array = System.Array;
using Math = System.Math;
using System.Linq;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.tutorial.controller.services;
using com.elroria.actionRTS.tutorial.signals;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.startup;
using com.elroria.actionRTS.navigation.controller.services;
using com.elroria.actionRTS.navigation.enums;
using com.elroria.actionRTS.teachings.controller.services;
using strange.extensions.context.impl;
using UnityEngine.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests {
    [Collection("game")]
    public class TutorialTests {
        private readonly GameFixture game;
        public TutorialTests(GameFixture game) { this.game = game; }

        /// <summary>Chapter 1, the first battle, as a new player plays it: the advisor's dialogs are confirmed and each marked
        /// tap area of the tutorial panel is tapped: the unit button, the spawn tile, the destination (picked, then confirmed),
        /// the first tower (picked, then attacked until it falls), the second destination, the heavy tower and the
        /// headquarters, whose fall wins the battle; the victory dialog finishes the chapter, and its tap takes the player to
        /// the base.</summary>
        [Fact]
        public void ChapterOnePlaysTheFirstBattleToVictory() {
            Assert.True(game.WaitPlaying());
            if (game.Get<ITutorialService>().IsChapterFinished(1)) {
                game.Restart("tutReset");   // a new player: the tutorial starts again
                Assert.True(game.WaitPlaying());
            }
            INavigationHandlerService navigation = game.Get<INavigationHandlerService>();
            int[] chapter = { 1, 28, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 };   // the chapter's steps in their order
            int reached = 0, frame = 0;
            MapModel map = null;
            Assert.True(Frames.Until(() => {
                if (++frame % 15 == 0) TapTheMarkedArea();   // a tap every half second, as a player reads and taps
                int at = navigation.CurrentStep == null ? -1 : Array.IndexOf(chapter, navigation.CurrentStep.ID);
                if (at == reached + 1 || at == 0) reached = Math.Max(reached, at);
                if (at >= 0 && GameplayContextEntryPoint.Instance != null)
                    map = ((MVCSContext)GameplayContextEntryPoint.Instance.context).injectionBinder.GetInstance<IMapService>().GetMap();
                ISceneModel scenes = game.Get<ISceneModel>();
                return reached == chapter.Length - 1 && game.Get<ITutorialService>().IsChapterFinished(1)
                    && !scenes.IsLoading && scenes.ActiveScene == SceneEnum.BaseManagement;
            }, 120), "chapter 1 stopped after step " + chapter[reached]);
            Assert.Empty(map.Towers);   // both towers fell, and the headquarters
            Assert.DoesNotContain(map.Buildings, b => b.PrefabName == "Headquarter_pve");
            Assert.Single(map.Units, u => u.IsSpawned);
        }

        /// <summary>Past chapter 1, the base's chapter 3 shows the advisor's dialog on the tutorial panel; tapping its OK
        /// finishes the chapter.</summary>
        [Fact]
        public void BaseChapterShowsTheAdvisorAndFinishesOnItsOk() {
            game.PastChapterOne();
            ITutorialService tutorial = game.Get<ITutorialService>();
            Assert.False(tutorial.IsChapterFinished(3));
            Assert.True(Frames.Until(() => TutorialPanelView.Instance != null && Advisor() != null
                && Advisor().Message.Text == "tutorialDialog_tutorial_110" && Advisor().FooterButtons.interactable, 30));
            Host.Program.Run("click ButtonOk");
            Assert.True(Frames.Until(() => tutorial.IsChapterFinished(3), 10));
        }

        /// <summary>Teaching 1 (the mission log): once the tutorial is done, the base shows an arrow at the quest button and
        /// waits for its tap; the tap finishes the teaching, which is stored as seen.</summary>
        [Fact]
        public void MissionLogTeachingPointsAtTheQuestButtonUntilTapped() {
            Assert.True(game.WaitPlaying());
            if (game.Get<ITeachingsService>().HaveSeenTeaching(1)) Host.Program.Run("console teachReset");
            game.Restart("tutSkip");   // every chapter seen: the next start is past the tutorial
            Assert.True(game.WaitPlaying());
            if (game.Get<ISceneModel>().ActiveScene != SceneEnum.BaseManagement) {   // the first battle, left unfinished, resumes first
                Host.Program.Run("console GoToBase");
                Assert.True(Frames.Until(() => !game.Get<ISceneModel>().IsLoading && game.Get<ISceneModel>().ActiveScene == SceneEnum.BaseManagement, 60));
            }
            ITeachingsService teachings = game.Get<ITeachingsService>();
            INavigationHandlerService navigation = game.Get<INavigationHandlerService>();
            Assert.True(Frames.Until(() => navigation.CurrentStep != null && navigation.CurrentStep.Source == NavigationActionSource.Teaching
                && Object.FindObjectsOfType<Button>().Any(b => b.isActiveAndEnabled && b.name == "QuestButton"), 30));
            Assert.False(teachings.HaveSeenTeaching(1));
            Host.Program.Run("click QuestButton");
            Assert.True(Frames.Until(() => teachings.HaveSeenTeaching(1), 10));
        }

        /// <summary>Chapters 6 to 12, the base's, for a new player: the steel mill is built on the marked slot and
        /// finished by its free skip, the mission log's show-me leads to the fuel pump's upgrade, finished free as well, the
        /// completed mission's reward brings the level-up, whose reward is collected, and the last tap ends the tutorial.</summary>
        [Fact]
        public void TheBaseChaptersPlayToTheTutorialsEnd() {
            Assert.True(game.WaitPlaying());
            game.Restart("tutReset");   // a new player
            Assert.True(game.WaitPlaying());
            game.Restart("tutSkipTill 4");   // chapters 1 to 5 seen: the base starts at chapter 6
            Assert.True(game.WaitPlaying());
            bool finished = false;
            game.Get<TutorialFinishedSignal>().AddOnce(() => finished = true);
            int frame = 0;
            Assert.True(Frames.Until(() => { if (++frame % 15 == 0) TapTheMarkedArea(); return finished; }, 120), "the tutorial did not finish");
            Assert.True(game.Get<ITutorialService>().TutorialFinished());
            IPlayerBaseService playerBase = game.Get<IPlayerBaseService>();
            Assert.Equal("SteelMill", playerBase.GetSlotByID(120000002).Building.PrefabName);
            Assert.Equal(2, playerBase.GetSlotByID(120000001).Building.Level);   // the fuel pump
            Assert.Equal(2, game.Get<IGameEntityService>().GetOwnPlayer().GetCurrentLevel());
        }

        /// <summary>A player who saw chapters 4 and 5 (the army's repair) but not chapters 3 and 6: chapter 3 ends on the
        /// advisor's OK, the next unseen chapter, 6 (the steel mill), plays on, and its last tap marks it seen.</summary>
        [Fact]
        public void AChapterAfterSeenOnesIsMarkedSeenWhenItEnds() {
            Assert.True(game.WaitPlaying());
            game.Restart("tutReset");   // a new player
            Assert.True(game.WaitPlaying());
            game.Get<ITutorialDAO>().SaveChapterWasSeen(4, true);
            game.Get<ITutorialDAO>().SaveChapterWasSeen(5, true);
            game.Restart("tutSkipTill 1");   // chapter 1 seen as well: the base starts at chapter 3
            Assert.True(game.WaitPlaying());
            ITutorialService tutorial = game.Get<ITutorialService>();
            int frame = 0;
            Assert.True(Frames.Until(() => { if (++frame % 15 == 0) TapTheMarkedArea(); return tutorial.IsChapterFinished(6); }, 60),
                "chapter 6 was not marked seen");
            Assert.True(tutorial.IsChapterFinished(3));
        }

        /// <summary>A tap on the tutorial panel's marked area, else on the advisor's OK, where one is shown.</summary>
        private static void TapTheMarkedArea() {
            foreach (string name in new[] { "InteractionButton", "ButtonOk" })
                if (Object.FindObjectsOfType<Button>().Any(b => b.isActiveAndEnabled && b.IsInteractable() && b.name == name)) { Host.Program.Run("click " + name); return; }
        }

        private static TutorialCharacterDialog Advisor() {
            return Object.FindObjectsOfType<TutorialCharacterDialog>().FirstOrDefault(d => d.gameObject.activeInHierarchy);
        }
    }
}
