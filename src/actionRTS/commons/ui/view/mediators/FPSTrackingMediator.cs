/*
 * Measures frame rate after each scene load and reports it through a tracking signal, plus a
 * memory and disk log when that data is available. A scene-loaded signal arms a two-second
 * settling delay, after which Update samples every frame for three seconds. A load-scene signal,
 * an application pause, the end of the window or the mediator's removal closes the sample and
 * reports it. The isRunning and isWaitingForOffset flags together with nextActionTimestamp form a
 * small state machine that these methods share, and the counters are reset whenever a new sample
 * is armed.
 */
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.Tracking.signals;
using UnityEngine;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class FPSTrackingMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public FPSTrackingView View { get; set; }

        [Inject]
        public TrackFPSSignal TrackFPSSignal { get; set; }

        [Inject]
        public com.elroria.actionRTS.contexts.main.signals.LoadSceneSignal LoadSceneSignal { get; set; }

        [Inject]
        public com.elroria.actionRTS.contexts.main.signals.SceneLoadedSignal SceneLoadedSignal { get; set; }

        /// <summary>
        /// True from arming until the sample is finished; Update does nothing while this is false.
        /// </summary>
        private bool isRunning = false;
        /// <summary>
        /// True during the two-second settling delay, when frames are not counted.
        /// </summary>
        private bool isWaitingForOffset = false;

        /// <summary>
        /// Moment in real time, in seconds since startup, at which Update moves to the next phase.
        /// </summary>
        private float nextActionTimestamp = 0;
        private float measurementDuration = 0;
        private int measuredFrames = 0;

        private float minFPS = 0;
        private float maxFPS = 0;

        public override void OnRegister()
        {
            base.OnRegister();

            LoadSceneSignal.AddListener(OnLoadScene);
            SceneLoadedSignal.AddListener(OnSceneLoaded);
        }

        public override void OnRemove()
        {
            base.OnRemove();

            LoadSceneSignal.RemoveListener(OnLoadScene);
            SceneLoadedSignal.RemoveListener(OnSceneLoaded);

            // Reports whatever was sampled so far if the view is still active; SendTracking drops
            // the report when no frame was counted.
            if (View.isActiveAndEnabled)
            {
                SendTracking();
            }
        }

        public void OnLoadScene(com.elroria.actionRTS.contexts.main.enums.SceneEnum loadedScene, System.Collections.Generic.Dictionary<string, object> parameters, bool isFirstLoading)
        {
            FinishMeasuring();
        }

        public void OnSceneLoaded(string loadedSceneName)
        {
            PrepareMeasuring();
        }

        /// <summary>
        /// Unity calls this with true on pause and false on resume, and both end the current
        /// sample.
        /// </summary>
        private void OnApplicationPause(bool pause)
        {
            FinishMeasuring();
        }

        private void PrepareMeasuring()
        {
            measurementDuration = 0;
            measuredFrames = 0;
            // Real time is used, so Time.timeScale does not stretch or shorten the delay.
            nextActionTimestamp = Time.realtimeSinceStartup + 2.0f;

            isRunning = true;
            isWaitingForOffset = true;
        }

        private void StartMeasuring()
        {
            // minFPS starts at 255, so the first frame below that sets it; maxFPS starts at 0, so
            // any frame raises it.
            minFPS = 255;
            maxFPS = 0;
            nextActionTimestamp = Time.realtimeSinceStartup + 3.0f;

            isWaitingForOffset = false;
        }

        private void MeasureFrame()
        {
            float frameDuration = Time.unscaledDeltaTime;
            // Example: a frame of 0.02 s gives 50 FPS.
            float currentFPS = 1.0f / frameDuration;

            minFPS = currentFPS < minFPS ? currentFPS : minFPS;
            maxFPS = currentFPS > maxFPS ? currentFPS : maxFPS;

            measurementDuration += frameDuration;
            measuredFrames++;
        }

        private void FinishMeasuring()
        {
            if (isRunning)
            {
                SendTracking();
            }

            isWaitingForOffset = false;
            isRunning = false;
        }

        private void Update()
        {
            if (!isRunning)
            {
                return;
            }

            // Measuring before the timestamp check means the frame that crosses the three-second
            // deadline is counted. The frame that ends the delay is not counted, because the flag
            // is still set at that point.
            if (!isWaitingForOffset)
            {
                MeasureFrame();
            }

            if (Time.realtimeSinceStartup >= nextActionTimestamp)
            {
                if (isWaitingForOffset)
                {
                    StartMeasuring();
                }
                else
                {
                    FinishMeasuring();
                }
            }
        }

        private void SendTracking()
        {
            // Skipped when no frame was counted, as when a sample ends during the delay; this also
            // avoids dividing by zero.
            if (measuredFrames > 0)
            {
                var vo = new com.elroria.Tracking.vos.TrackFPSVO();
                vo.MinFps = Mathf.RoundToInt(minFPS);
                vo.MaxFps = Mathf.RoundToInt(maxFPS);
                // Average over the window, e.g. 180 frames in 3.0 s gives 60.
                vo.Fps = measuredFrames / measurementDuration;
                vo.MeasurementDuration = Mathf.RoundToInt(measurementDuration);
                TrackFPSSignal.Dispatch(vo);

                if (com.elroria.meminfo.MemInfo.getMemInfo())
                {
                    var extLog = new com.elroria.externalLogging.vos.ExtLogVO("7000", "7003", "MemoryInfo");
                    // Memory values are divided by 1024 and rounded before they are logged.
                    extLog.LogData.AddField("RAMfree", Mathf.RoundToInt(com.elroria.meminfo.MemInfo.minf.memfree / 1024f));
                    extLog.LogData.AddField("RAMused", Mathf.RoundToInt(com.elroria.meminfo.MemInfo.minf.memtotal / 1024f));
                    // Bytes divided by 1048576 give whole megabytes, and the cast drops the
                    // remainder.
                    extLog.LogData.AddField("freeDiskSpace", (int)(com.elroria.meminfo.MemInfo.GetFreeDiskSpace() / (1024L * 1024L))); //Mbyte

                    com.elroria.ggLog.GGLog.LogToSplunk(extLog);
                }
            }
        }
    }
}
