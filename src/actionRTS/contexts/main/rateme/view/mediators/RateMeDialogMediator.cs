/*
 * Drives the star-rating dialog. On registration it gives the view its OK and close handlers and
 * tracks that the dialog was shown; each properties update stores the navigation callback. A
 * rating of 4 or 5 closes the dialog, runs the callback and opens the store review page. A rating
 * of 1 to 3 closes it and forwards the callback to the feedback dialog, which runs it instead.
 * Skipping tracks a skip, closes the dialog and runs the callback.
 */
using com.elroria.actionRTS.contexts.main.rateme.view.signals;
using com.elroria.actionRTS.contexts.main.rateme.view.views;
using com.elroria.actionRTS.contexts.main.rateme.view.vos;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.environment.environments;
using com.elroria.Tracking.config;
using com.elroria.Tracking.signals;
using Prime31;

namespace com.elroria.actionRTS.contexts.main.rateme.view.mediators
{
    public class RateMeDialogMediator : DialogMediator<RateMeDialogView, RateMeDialogPropertiesVO>
    {
        #region Inject

        [Inject]
        public IEnvironment Environment { get; set; }

        [Inject]
        public TrackClientFunnelSignal TrackClientFunnelSignal { get; set; }

        [Inject]
        public OpenRateMeFeedbackDialogSignal OpenRateMeFeedbackDialogSignal { get; set; }

        #endregion

        /// <summary>
        /// Set from the dialog properties. The callback is either run here or handed on, so it
        /// fires once per path.
        /// </summary>
        private System.Action callbackNavigationSystem;

        protected override void OnDialogRemove()
        {
        }

        protected override void OnDialogRegister()
        {
            View.Init(OnButtonOk, OnButtonClose);

            TrackClientFunnelSignal.Dispatch(TrackingGameStateConstants.RateMe_DialogShown);
        }

        protected override void OnPropertiesUpdate(RateMeDialogPropertiesVO propertiesVO)
        {
            this.callbackNavigationSystem = propertiesVO.CallbackNavigationSystem;
        }

        private void OnButtonOk(int rating)
        {
            // The view only reports ratings 1 to 5, so this splits 4–5 from 1–3.
            if (rating > 3)
            {
                TrackClientFunnelSignal.Dispatch(TrackingGameStateConstants.RateMe_HighRating);

                Close();

                if (this.callbackNavigationSystem != null)
                    this.callbackNavigationSystem();

                OpenRatingPageOnStore();
            }
            else
            {
                TrackClientFunnelSignal.Dispatch(TrackingGameStateConstants.RateMe_LowRating);

                Close();

                // The callback is not run on this path; the feedback dialog's mediator runs it
                // when that dialog ends.
                OpenFeedbackConfirmDialog(this.callbackNavigationSystem);
            }
        }

        private void OnButtonClose()
        {
            TrackClientFunnelSignal.Dispatch(TrackingGameStateConstants.RateMe_Skip);

            Close();

            if (this.callbackNavigationSystem != null)
                this.callbackNavigationSystem();
        }

        public void OpenRatingPageOnStore()
        {
            EtceteraAndroid.openReviewPageInPlayStore(false);
        }

        /// <summary>
        /// Forwards the callback through the signal so OpenRateMeFeedbackDialogCommand can put it
        /// into the feedback dialog's properties.
        /// </summary>
        public void OpenFeedbackConfirmDialog(System.Action callbackNavigationSystem)
        {
            this.OpenRateMeFeedbackDialogSignal.Dispatch(new OpenRateMeFeedbackDialogVO
            {
                CallbackNavigationSystem = callbackNavigationSystem,
            });
        }
    }
}
