/*
 * Counts down to a finishing time on the unscaled realtime clock. Once per second it fills a
 * slider and updates a duration text. Init stores the finish time and the slider range, then
 * restarts the single polling coroutine. Each tick raises ProgressChanged, and once the time is
 * reached ProgressCompleted is raised once. The finish time is an absolute
 * Time.realtimeSinceStartup value, not a duration.
 */
namespace com.elroria.actionRTS.commons.ui.view.views {
    using System;
    using System.Collections;
    using UnityEngine;

    public class TimeProgressBarView : MonoBehaviour {

        [SerializeField]
        protected UnityEngine.UI.Slider ProgressBar;

        [SerializeField]
        protected com.elroria.actionRTS.localization.view.views.DurationLocalizer RemainingTimeText;

        /// <summary>
        /// Absolute moment in Time.realtimeSinceStartup seconds.
        /// </summary>
        private float finishingTime;

        public event Action ProgressChanged;

        public event Action ProgressCompleted;

        public float RemainingTime {
            get {
                var now = Time.realtimeSinceStartup;
                // Clamped so that callers see 0 rather than a negative value once the finish time
                // has passed.
                var remaining = Mathf.Max(0f, finishingTime - now);
                return remaining;
            }
        }

        public void HideBar() {
            ProgressBar.gameObject.SetActive(false);
        }

        /// <summary>
        /// finishingTimeInFuture must be on the same clock as Time.realtimeSinceStartup, and
        /// totalTime is the full length of the task. Example: now 100, finish 130, total 60, so the
        /// first tick sets the value to 60 - 30 = 30, a half-filled bar.
        /// </summary>
        public void Init(float finishingTimeInFuture, float totalTime) {
            finishingTime = finishingTimeInFuture;
            ProgressBar.minValue = 0f;
            ProgressBar.maxValue = totalTime;
            StartProcessProgress();
        }

        public void ShowBar() {
            ProgressBar.gameObject.SetActive(true);
        }

        private void OnProgressChanged() {
            var handler = ProgressChanged;
            if (handler != null) {
                handler();
            }
        }

        private void OnProgressCompleted() {
            var handler = ProgressCompleted;
            if (handler != null) {
                handler();
            }
        }

        private void StartProcessProgress() {
            // Stops every coroutine on this component, so calling Init again replaces the running
            // countdown instead of adding a second loop.
            StopAllCoroutines();
            StartCoroutine(UpdateProcessProgress(1f));
        }

        private IEnumerator UpdateProcessProgress(float interval) {
            // If the finish time has already passed, the body never runs and ProgressCompleted
            // fires at once inside Init, because a coroutine runs synchronously up to its first
            // yield.
            while (finishingTime > Time.realtimeSinceStartup) {
                var remainingTime = finishingTime - Time.realtimeSinceStartup;
                RemainingTimeText.Time = remainingTime;
                // Elapsed time, derived as total minus remaining, because the slider runs from 0
                // to totalTime.
                var progressValue = ProgressBar.maxValue - remainingTime;
                ProgressBar.value = progressValue;
                OnProgressChanged();
                // WaitForSecondsRealtime follows the unscaled clock, so a time scale of 0 does not
                // stop the loop.
                yield return new WaitForSecondsRealtime(interval);
            }

            OnProgressCompleted();
        }
    }
}
