/*
 * Dialog mediator for feedback that wires the view's back, send and open-link actions, tracks a
 * sent message, and closes the dialog. Each action closes the dialog first and then runs the
 * optional navigation callback taken from the dialog properties.
 */
using System;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.ui.view.mediators;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class FeedbackDialogMediator : DialogMediator<FeedbackDialogView, com.elroria.actionRTS.commons.ui.vos.FeedbackDialogPropertiesVO>
    {
        [Inject]
        public com.elroria.Tracking.signals.TrackFeedbackSignal TrackFeedbackSignal { get; set; }

        /// <summary>
        /// Holds the latest non-null callback from the properties, so an update without a callback
        /// keeps the previous one.
        /// </summary>
        private Action callbackNavigationSystem { get; set; }

        protected override void OnDialogRegister()
        {
            View.SetCallbacks(OnBack, OnSendMessage, OpenUrl);
        }

        protected override void OnDialogRemove()
        {
        }

        protected override void OnPropertiesUpdate(com.elroria.actionRTS.commons.ui.vos.FeedbackDialogPropertiesVO newScreenProperties)
        {
            View.SetProperties(newScreenProperties);
            if (newScreenProperties.CallbackNavigationSystem != null)
            {
                callbackNavigationSystem = newScreenProperties.CallbackNavigationSystem;
            }
        }

        private void OnBack()
        {
            Close();
            if (callbackNavigationSystem != null)
            {
                callbackNavigationSystem();
            }
        }

        /// <summary>
        /// The message text goes out through the tracking signal before the dialog closes.
        /// </summary>
        private void OnSendMessage(string feedbackMessage)
        {
            TrackFeedbackSignal.Dispatch(feedbackMessage);
            Close();
            if (callbackNavigationSystem != null)
            {
                callbackNavigationSystem();
            }
        }

        private void OpenUrl(string url)
        {
            // The link is opened through Unity before the dialog closes.
            UnityEngine.Application.OpenURL(url);
            Close();
            if (callbackNavigationSystem != null)
            {
                callbackNavigationSystem();
            }
        }
    }
}
