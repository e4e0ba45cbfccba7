/*
 * Contract that loads the tutorial as a list of chapter models.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.tutorial.model;

namespace com.elroria.actionRTS.tutorial.controller.utils
{
    public interface ITutorialLoader
    {
        List<TutorialChapterModel> LoadChapters();
    }
}
