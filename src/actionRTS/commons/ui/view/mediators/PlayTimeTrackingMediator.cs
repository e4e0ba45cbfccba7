/*
 * Counts play time and reports it as funnel events. After the init signal, a coroutine wakes on
 * minute boundaries: every minute below 10 tracked minutes and every 5 minutes after that. It adds
 * the waited time to a static total, dispatches a PLAYTIME event, and destroys its GameObject once
 * 45 minutes are reached. Pauses hold the count, and removal banks any partial interval.
 */
using System.Collections;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.Tracking.signals;
using UnityEngine;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class PlayTimeTrackingMediator : strange.extensions.mediation.impl.Mediator
    {
        /// <summary>
        /// Static so the total outlives this mediator and a later instance continues from it.
        /// </summary>
        private static float trackedMinutes = 0;
        private float pauseTimeStamp;
        private float trackingTimeStamp;
        private bool isPaused;
        private bool isTracking;

        #region injects

        [Inject]
        public TrackClientFunnelSignal TrackClientFunnelSignal { get; set; }

        [Inject]
        public InitPlayTimeTrackingSignal InitPlayTimeTrackingSignal { get; set; }

        #endregion

        #region Lifecycle

        public override void OnRegister()
        {
            base.OnRegister();
            InitPlayTimeTrackingSignal.AddListener(OnInit);
        }

        private void OnInit()
        {
            // Unsubscribes first so a repeated init signal cannot start a second coroutine.
            InitPlayTimeTrackingSignal.RemoveListener(OnInit);
            StartCoroutine(TrackingCoroutine());
        }

        public override void OnRemove()
        {
            InitPlayTimeTrackingSignal.RemoveListener(OnInit);
            // Banks the pause-adjusted time since the last tick so the partial interval is not
            // lost.
            if (isTracking)
            {
                trackedMinutes += (Time.realtimeSinceStartup - trackingTimeStamp) / 60;
            }
        }

        #endregion Lifecycle

        #region Private methods

        public IEnumerator TrackingCoroutine()
        {
            float trackingInterval = GetTimeUntilNextTracking(true);
            trackingTimeStamp = Time.realtimeSinceStartup;
            isTracking = true;
            while (trackedMinutes < 45f)
            {
                yield return new WaitForSeconds(trackingInterval);
                yield return CheckAndWaitForPause();
                trackedMinutes += trackingInterval / 60;
                trackingTimeStamp = Time.realtimeSinceStartup;
                trackingInterval = GetTimeUntilNextTracking(false);
                TrackPlayTime();
            }
            //Stop the MonoBehaviour
            Destroy(gameObject);
        }

        /// <summary>
        /// The first wait is shortened to land on the next boundary. Example: at 2.5 minutes the
        /// interval is 60 and calculatedTime is 150, so 150 - 120 = 30 is subtracted, giving a 30 s
        /// wait and a first report at 3 minutes. At 12 minutes, 300 - (720 - 600) = 180 s reaches
        /// 15.
        /// </summary>
        private float GetTimeUntilNextTracking(bool isFirstTracking)
        {
            float time = trackedMinutes < 10f ? 60f : 300f;
            if (isFirstTracking)
            {
                float calculatedTime = trackedMinutes * 60;
                time -= (calculatedTime - (Mathf.Floor(calculatedTime / time) * time));
            }
            return time;
        }

        private void TrackPlayTime()
        {
            // Truncates to whole minutes; only a value of 1 uses the singular suffix, e.g.
            // PLAYTIME_1_MINUTE versus PLAYTIME_5_MINUTES.
            int minutes = (int)trackedMinutes;
            string interval = minutes == 1 ? "_MINUTE" : "_MINUTES";
            TrackClientFunnelSignal.Dispatch("PLAYTIME_" + minutes + interval);
        }

        #endregion Private methods

        #region Pause/Unpause logic

        private void OnApplicationPause(bool isPaused)
        {
            this.isPaused = isPaused;
            if (isPaused)
            {
                pauseTimeStamp = Time.realtimeSinceStartup;
            }
            else
            {
                // Moves the timestamp forward by the pause length so the time banked in OnRemove
                // excludes the paused span.
                trackingTimeStamp += Time.realtimeSinceStartup - pauseTimeStamp;
            }
        }

        public Coroutine CheckAndWaitForPause()
        {
            return StartCoroutine(PauseRoutine());
        }

        public IEnumerator PauseRoutine()
        {
            while (isPaused)
            {
                yield return new WaitForFixedUpdate();
            }
            yield return new WaitForEndOfFrame();
        }
        #endregion
    }
}
