using System.Collections.Generic;

namespace com.elroria.actionRTS.tutorial.model
{
    /// <summary>
    /// All tutorial chapters in play order, as loaded by the tutorial loader.
    /// </summary>
    public class TutorialModel
    {
        public TutorialModel()
        {
            Chapters = new List<TutorialChapterModel>();
        }

        public List<TutorialChapterModel> Chapters { get; set; }
    }
}
