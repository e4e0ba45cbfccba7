/*
 * Starts a scene change. The request is ignored while a load is already in progress. It goes
 * straight to the Reset scene when Reset is requested or DallaBex is Disconnected. Otherwise the
 * command makes sure DallaBex is logged in, connecting asynchronously if needed, then records the
 * request on ISceneModel and loads the Transition scene. Both paths fill ViewChangeTrackingModel
 * and dispatch TrackViewChangeSignal(true). SceneLoadedCommand later completes the change by
 * promoting SceneToLoad to ActiveScene and clearing IsLoading.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.assetbundle.services.impl;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.Tracking.config;
using com.elroria.Tracking.models;
using com.elroria.Tracking.signals;
using com.elroria.dallaBex;
using com.elroria.ggLog;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.tutorial;
using strange.extensions.command.impl;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
    public class LoadSceneCommand : Command
    {
        [Inject] public SceneEnum SceneToLoad { get; set; }
        [Inject] public ISceneModel SceneModel { get; set; }
        [Inject] public IViewChangeTrackingModel ViewChangeTrackingModel { get; set; }
        [Inject] public Dictionary<string, object> Params { get; set; }

        [Inject] public bool IsInitialLoading { get; set; }
        [Inject] public IDallaBex DallaBex { get; set; }

        [Inject] public TrackViewChangeSignal TrackViewChangeSignal { get; set; }

        public override void Execute()
        {
            // IsLoading is set only in LoadScene and cleared by SceneLoadedCommand; while it is
            // true, new requests are dropped, not queued.
            if (this.SceneModel.IsLoading)
            {
                // already loading a scene (intro or transition)
                return;
            }

            // Both Reset requests and a disconnected DallaBex bypass the model updates.
            // PreviousScene and IsLoading keep their old values on this path.
            if (this.SceneToLoad == SceneEnum.Reset || DallaBex.State == DallaBexState.Disconnected)
            {
                this.LoadResetScene();
                return;
            }

            if (this.DallaBex.State != DallaBexState.LoggedIn)
            {
                // Retain keeps this Strange command alive until ConnectCallback calls Release,
                // since the connection result arrives after Execute has returned.
                this.Retain();
                this.DallaBex.Connect(this.ConnectCallback);
            }
            else
            {
                LoadScene();
            }
        }

        /// <summary>
        /// The state argument is ignored and DallaBex.State is re-read instead. Any state other
        /// than Disconnected proceeds to LoadScene, not only LoggedIn.
        /// </summary>
        private void ConnectCallback(DallaBexState s)
        {
            this.Release();
            if (this.DallaBex.State == DallaBexState.Disconnected)
            {
                this.LoadResetScene();
            }
            else
            {
                this.LoadScene();
            }
        }

        private void LoadResetScene()
        {
            ViewChangeTrackingModel.LoadingStartTimestamp = Time.realtimeSinceStartup;
            ViewChangeTrackingModel.NewScene = TrackingConstants.GetSceneName(SceneToLoad);
            ViewChangeTrackingModel.OldScene = TrackingConstants.GetSceneName(SceneModel.ActiveScene);
            TrackViewChangeSignal.Dispatch(true);

            // The scene name comes from the enum member name plus "Scene", giving "ResetScene".
            string sceneName = SceneEnum.Reset + "Scene";
            SceneManager.LoadScene(sceneName);
        }

        private void LoadScene()
        {
            // The request is stored on the shared scene model; SceneLoadedCommand later reads
            // SceneToLoad from it to set ActiveScene.
            this.SceneModel.SceneToLoad = this.SceneToLoad;
            this.SceneModel.IsLoading = true;
            this.SceneModel.Params = this.Params;
            this.SceneModel.IsInitialLoading = IsInitialLoading;
            // PreviousScene is taken from ActiveScene before ActiveScene changes;
            // LoadPreviousSceneCommand later reads this value to go back.
            this.SceneModel.PreviousScene = this.SceneModel.ActiveScene;

            ViewChangeTrackingModel.LoadingStartTimestamp = Time.realtimeSinceStartup;
            ViewChangeTrackingModel.NewScene = TrackingConstants.GetSceneName(SceneToLoad);
            // ActiveScene still holds the scene being left here, because SceneLoadedCommand has
            // not yet run.
            ViewChangeTrackingModel.OldScene = TrackingConstants.GetSceneName(SceneModel.ActiveScene);
            TrackViewChangeSignal.Dispatch(true);
            
            // Only Defense switches the asset setting, to Alpine; every other scene keeps whatever
            // setting is current.
            if (SceneToLoad == SceneEnum.Defense)
            {
                AssetSettingService.Instance.SetCurrentSetting(SettingType.Alpine);
            }

            // The target scene is never loaded directly here; every non-reset load goes through
            // "TransitionScene".
            SceneManager.LoadScene(SceneEnum.Transition + "Scene");
        }
    }
}
