/*
 * Holds scene-switching state: the current, previous and next scene, a parameter dictionary and
 * two loading flags, all freely settable.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.enums;

namespace com.elroria.actionRTS.contexts.main.model.impl
{
    public class SceneModel : ISceneModel
    {
        /// <summary>
        /// Starts with no active or previous scene and an empty, non-null Params. SceneToLoad and
        /// both flags keep their type defaults.
        /// </summary>
        public SceneModel()
        {
            ActiveScene = SceneEnum.None;
			PreviousScene = SceneEnum.None;
            Params = new Dictionary<string, object>();
        }

        public SceneEnum ActiveScene
        {
            get;
            set;
        }

        public SceneEnum SceneToLoad
        {
            get;
            set;
        }

        public SceneEnum PreviousScene
        {
            get;
            set;
        }

        public Dictionary<string, object> Params
        {
            get;
            set;
        }

        public bool IsLoading
        {
            get;
            set;
        }

        public bool IsInitialLoading
        {
            get;
            set;
        }
    }
}
