/*
 * Contract for chapter-based tutorial progress: it reports finished chapters and whether the
 * tutorial has ended, takes finished navigation steps, and gives the current chapter's scene and
 * scene parameters.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.navigation.model.param;

namespace com.elroria.actionRTS.tutorial.controller.services
{
    public interface ITutorialService
    {
        void Init();
        bool IsChapterFinished(int chapterNumber);
        void StepFinished(NavigationStepModel step);
        bool TutorialFinished();
        SceneEnum SceneForCurrentChapter();
        Dictionary<string, object> SceneParametersForCurrentChapter();
    }
}
