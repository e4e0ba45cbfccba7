/*
 * Drives the tutorial as an ordered list of chapters whose steps run through the navigation
 * service. Init loads the chapters, queues the steps of each unseen chapter and makes the first
 * unseen chapter current. StepFinished marks chapters as seen, moves on, and dispatches the
 * finished signal at the end. The current chapter is the only state kept here, and it decides what
 * the scene queries return.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.navigation.controller.services;
using com.elroria.actionRTS.tutorial.controller.utils;
using com.elroria.actionRTS.tutorial.model;
using com.elroria.actionRTS.tutorial.signals;
using com.elroria.actionRTS.navigation.enums;
using com.elroria.actionRTS.navigation.model.param;
using com.elroria.actionRTS.contexts.main.model.localData;

namespace com.elroria.actionRTS.tutorial.controller.services
{
    public class TutorialService : ITutorialService
    {
        /// <summary>
        /// Null before Init, when no chapter is unseen, or after the last chapter ends.
        /// </summary>
        private TutorialChapterModel currentChapter;

        [Inject]
        public INavigationHandlerService NavigationService { get; set; }

        [Inject]
        public ITutorialLoader Loader { get; set; }

        [Inject]
        public TutorialModel TutorialModel { get; set; }

        [Inject]
        public TutorialFinishedSignal TutorialFinishedSignal { get; set; }

        [Inject]
        public IPlayerDAO PlayerDAO { get; set; }

        [Inject]
        public IUnitDAO UnitDAO { get; set; }

        [Inject]
        public IBattleLogDAO BattleLogDAO { get; set; }

        [Inject]
        public ITutorialDAO TutorialDAO { get; set; }

        public void Init()
        {
            // While chapter ID 1 is unseen, stored login, battle and unit data are wiped, but only
            // when login info exists.
            if (!IsChapterFinished(1))
            {
                PlayerLocalData playerLocalData = PlayerDAO.GetPlayerLoginInfo();
                if (playerLocalData != null)
                {
                    PlayerDAO.RemovePlayerLoginInfo(playerLocalData);
                    BattleLogDAO.RemoveAllBattleInfo();
                    UnitDAO.RemoveAllUnitsData();
                }

            }

            // The loaded list is stored whole on the model so StepFinished can walk it by index.
            List<TutorialChapterModel> chapters = Loader.LoadChapters();
            TutorialModel.Chapters = chapters;
            List<TutorialChapterModel> unseen = new List<TutorialChapterModel>();
            for (int i = 0; i < chapters.Count; i++)
            {
                bool wasSeen = TutorialDAO.ChapterWasSeen(chapters[i].ID);
                if (wasSeen)
                {
                    continue;
                }
                unseen.Add(chapters[i]);

                // Steps of every unseen chapter are queued here, not only those of the current
                // chapter, and each is tagged as coming from the tutorial.
                for (int j = 0; j < chapters[i].Steps.Count; j++)
                {
                    chapters[i].Steps[j].Source = NavigationActionSource.Tutorial;
                    NavigationService.AddStep(chapters[i].Steps[j], false, 0);

                    // A step with this PreAction resets the last seen level-up to 1 when it is
                    // queued.
                    if (chapters[i].Steps[j].PreAction == "ResetSeenPlayerLevel")
                    {
                        PlayerDAO.SaveLastSeenLevelUp(1);
                    }
                }
            }

            // If every chapter was seen, currentChapter keeps its earlier value.
            if (unseen.Count > 0)
            {
                currentChapter = unseen[0];
            }
        }

        public bool IsChapterFinished(int chapterNumber)
        {
            return TutorialDAO.ChapterWasSeen(chapterNumber);
        }

        public void StepFinished(NavigationStepModel step)
        {
            if (currentChapter == null)
            {
                return;
            }

            // Only the chapter's last step counts. Example: with chapters A, B, C, current A and B
            // already seen, nextIndex goes from 1 to 2 and C becomes current.
            if (currentChapter.Steps[currentChapter.Steps.Count - 1].ID == step.ID)
            {
                TutorialDAO.SaveChapterWasSeen(currentChapter.ID, true);
                // Advances by position in the full chapter list, skipping chapters already seen.
                int nextIndex = TutorialModel.Chapters.IndexOf(currentChapter) + 1;
                while (nextIndex < TutorialModel.Chapters.Count && TutorialDAO.ChapterWasSeen(TutorialModel.Chapters[nextIndex].ID))
                {
                    nextIndex++;
                }
                if (nextIndex < TutorialModel.Chapters.Count)
                {
                    currentChapter = TutorialModel.Chapters[nextIndex];
                }
                else
                {
                    // The finished signal fires only if the list's last chapter is flagged final.
                    // In either case no chapter stays current.
                    if (TutorialModel.Chapters[TutorialModel.Chapters.Count - 1].IsFinalChapter)
                    {
                        TutorialFinishedSignal.Dispatch();
                    }
                    currentChapter = null;
                }
            }
        }

        public bool TutorialFinished()
        {
            // Reloads the chapters rather than reading the model, so it does not rely on Init. The
            // tutorial counts as finished when the last loaded chapter was seen.
            var chapters = Loader.LoadChapters();
            bool chapterFinished = IsChapterFinished(chapters[chapters.Count - 1].ID);
            return chapterFinished;
        }

        public SceneEnum SceneForCurrentChapter()
        {
            if (currentChapter != null)
            {
                return currentChapter.SceneToStart;
            }
            return SceneEnum.None;
        }

        public Dictionary<string, object> SceneParametersForCurrentChapter()
        {
            if (currentChapter != null)
            {
                return currentChapter.SceneParameters;
            }
            // Returns a new empty dictionary, not null, when no chapter is current.
            return new Dictionary<string, object>();
        }
    }
}
