/*
 * Declares scene state: the active, next and previous scene, loading flags, and a string-keyed
 * object dictionary of parameters such as those named in SceneModelParams.
 */
using com.elroria.actionRTS.contexts.main.enums;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.model {
    public interface ISceneModel {
        SceneEnum ActiveScene { get; set; }
        SceneEnum SceneToLoad { get; set; }
        SceneEnum PreviousScene { get; set; }
        Dictionary<string, object> Params { get; set; }
        bool IsLoading { get; set; }
        bool IsInitialLoading { get; set; }
    }
}
