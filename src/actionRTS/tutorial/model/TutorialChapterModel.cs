using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.navigation.model.param;

namespace com.elroria.actionRTS.tutorial.model
{
    /// <summary>
    /// One tutorial chapter: its navigation steps in order, the scene it starts in with the
    /// parameters for that scene, and whether finishing it finishes the tutorial.
    /// </summary>
    public class TutorialChapterModel
    {
        public TutorialChapterModel()
        {
            Steps = new List<NavigationStepModel>();
            SceneParameters = new Dictionary<string, object>();
            SceneToStart = SceneEnum.None;
        }

        public int ID { get; set; }

        public string Name { get; set; }

        public SceneEnum SceneToStart { get; set; }

        public Dictionary<string, object> SceneParameters { get; set; }

        public List<NavigationStepModel> Steps { get; set; }

        public bool IsFinalChapter { get; set; }
    }
}
