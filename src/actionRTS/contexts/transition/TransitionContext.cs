/*
 * Runs the loading step between two scenes. Construction resolves the scene model and the asset
 * bundle preload service. Start updates the shared loading panel when one exists and tears down
 * state left by the previous scene. It then asks the preload service to load bundles for the next
 * scene, with LoadNextScene as the callback. Only that callback switches scenes, so the new scene
 * opens after its bundles are ready and after the old scene's state has been cleared.
 */
using com.elroria.actionRTS.assetbundle.services;
using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.view.views;
using com.elroria.actionRTS.input;
using com.elroria.actionRTS.navigation.controller.services;
using com.elroria.actionRTS.strangeioc;
using com.elroria.actionRTS.teachings.controller.services;
using com.elroria.actionRTS.ui.signals;
using com.elroria.Tracking.signals;
using strange.extensions.context.api;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace com.elroria.actionRTS.contexts.transition
{
    public class TransitionContext: ACustomContext
    {
        private ISceneModel _sceneModel;
        private IAssetBundlePreloadService _assetBundlePreloadService;

        public TransitionContext(MonoBehaviour view, bool autoStartup):base(view, autoStartup)
        {

            _sceneModel = injectionBinder.GetInstance<ISceneModel>();
            _assetBundlePreloadService = injectionBinder.GetInstance<IAssetBundlePreloadService>();
        }

        public override IContext Start()
        {
            base.Start();

            if (LoadingPanelView.Instance != null)	// may not be loaded because the scene was started without login/boot (in editor ...)
            {
                ISceneModel sceneModel = this.injectionBinder.GetInstance<ISceneModel>();

                ILoadingTipService loadingTipService = this.injectionBinder.GetInstance<ILoadingTipService>();

                // The loading tip and the hidden progress bars apply only to later transitions;
                // during the initial loading the panel keeps its progress bars.
                if (!sceneModel.IsInitialLoading)
                {
                    LoadingPanelView.Instance.LoadingTipText = loadingTipService.GetTip();
                    LoadingPanelView.Instance.HideProgressBars();
                }

                LoadingPanelView.Instance.Text = "generic_loading_status3";
            }

            // Clearing runs before bundle loading starts, so the old scene's bundles are released
            // before the new set is requested.
            UnloadResourcesFromPreviousScene();
            _assetBundlePreloadService.LoadAssetBundlesForScene(LoadNextScene);
            return this;
        }

        private void UnloadResourcesFromPreviousScene()
        {
            AudioManager.Instance.StopAllPlayingSounds();

            // Coming from the splash scene (no scene loaded yet), there are no scene bundles to unload.
            if (_sceneModel.ActiveScene != SceneEnum.None)
            {
                _assetBundlePreloadService.UnloadAssetBundlesForScene();
            }

            // Input, open panels and dialogs, intercepted server messages and teaching state
            // belong to the old scene, and each is reset so none of it carries into the next
            // scene.
            injectionBinder.GetInstance<IInputManager>().Clear();
            injectionBinder.GetInstance<CloseAllPanelsSignal>().Dispatch();
            injectionBinder.GetInstance<CloseAllDialogsSignal>().Dispatch();

            injectionBinder.GetInstance<ServerMessageInterceptionModel>().Clear();

            injectionBinder.GetInstance<INavigationHandlerService>().RemoveUnfinishedTeachings();
            injectionBinder.GetInstance<ITeachingsService>().ClearCurrentTeaching();

            // Reports the finished clearing step to client funnel tracking.
            injectionBinder.GetInstance<TrackClientFunnelSignal>().Dispatch("OLD_SCENE_CLEARED");
        }

        private void LoadNextScene()
        {
            if(LoadingPanelView.Instance != null)
            {
                // The status text changes only once the bundles for the next scene have loaded,
                // since this runs as the preload callback.
                LoadingPanelView.Instance.Text = "generic_loading_status4";
            }

            // The scene to open is named after the string form of SceneToLoad with "Scene"
            // appended.
            string sceneName = _sceneModel.SceneToLoad + "Scene";
            SceneManager.LoadScene(sceneName);
        }

        /// <summary>
        /// This context maps and unmaps no server commands.
        /// </summary>
        public override void mapServerCommands() { }

        public override void unmapServerCommands() { }
    }
}
