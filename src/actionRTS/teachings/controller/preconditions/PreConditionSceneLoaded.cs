/*
 * Precondition that passes when the scene model reports the requested scene as active and finished
 * loading.
 */
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    /// <summary>
    /// Checks if the game scene has loaded.
    /// </summary>
    public class PreConditionSceneLoaded : IPreConditionValidator
    {
        private readonly ISceneModel sceneModel;
        private readonly SceneEnum scene;
        public PreConditionSceneLoaded(SceneEnum requiredScene, ISceneModel model)
        {
            sceneModel = model;
            scene = requiredScene;
            Target = null;
        }

        public object Target { get; private set; }

        public bool Validate()
        {
            // A scene that is active but still loading fails, so the check turns true only after
            // loading ends; a null model also fails.
            return sceneModel != null && !sceneModel.IsLoading && sceneModel.ActiveScene == scene;
        }
    }
}
