/*
 * Dialog mediator for signing in to and out of Google game services and opening the achievements
 * screen. Each tap dispatches a request signal. For sign-in and sign-out, the tapped button is
 * disabled until the matching confirm signal arrives. The confirm handlers write the new
 * connection state into the stored dialog properties and rebuild the view from them. Confirm
 * listeners are added on register and removed on remove, so results that arrive after removal are
 * not handled here.
 */
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.ui.view.mediators;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class GoogleGameServicesDialogMediator : DialogMediator<GoogleGameServicesDialogView, GoogleGameServicesDialogPropertiesVO>
    {
        [Inject]
        public GoogleGameServiceAuthenticateSignal AuthenticateUserSignal { get; set; }

        [Inject] 
        public GoogleGameServiceAuthenticateConfirmSignal AuthenticateUserConfirmSignal { get; set; }

        [Inject]
        public GoogleGameServiceSignOutSignal SignOutUserSignal { get; set; }

        [Inject]
        public GoogleGameServiceSignOutConfirmSignal SignOutUserConfirmSignal { get; set; }

        [Inject]
        public GoogleGameServiceShowAchievementsUISignal ShowAchievementsUISignal { get; set; }

        [Inject]
        public com.elroria.actionRTS.commons.ui.signals.ShowTextAlertSignal ShowTextAlertSignal { get; set; }

        protected override void OnDialogRegister()
        {
            View.InitCallbacks(OnGoogleSignInTapped,
            OnGoogleAchievementsTapped,
            OnGoogleSignOutTapped,
            OnBackButtonTapped);

            SignOutUserConfirmSignal.AddListener(OnGoogleSignOutConfirm);
            AuthenticateUserConfirmSignal.AddListener(OnGoogleAuthenticateConfirm);
        }

        protected override void OnDialogRemove()
        {
            SignOutUserConfirmSignal.RemoveListener(OnGoogleSignOutConfirm);
            AuthenticateUserConfirmSignal.RemoveListener(OnGoogleAuthenticateConfirm);
        }

        protected override void OnPropertiesUpdate(GoogleGameServicesDialogPropertiesVO newScreenProperties)
        {
            View.SetupView(newScreenProperties);
        }

        private void OnGoogleSignInTapped()
        {
            // Disabled so repeated taps cannot send several requests; OnGoogleAuthenticateConfirm
            // enables it again.
            View.ButtonGoogleSignIn.interactable = false;
            AuthenticateUserSignal.Dispatch();
        }

        private void OnGoogleAuthenticateConfirm(bool status)
        {
            // The flag is written on success and on failure. On failure the button is re-enabled,
            // but the view is not rebuilt.
            PreviousScreenProperties.IsPlayerConnectedToGooglePlayService = status;
            View.ButtonGoogleSignIn.interactable = true;
            if (status)
            {
                View.SetupView(PreviousScreenProperties);
            }
        }

        private void OnGoogleSignOutTapped()
        {
            View.ButtonGoogleSignOut.interactable = false;
            SignOutUserSignal.Dispatch();
        }

        private void OnGoogleSignOutConfirm(bool status)
        {
            // Here status true means the sign-out worked, so the connected flag is set to its
            // negation.
            PreviousScreenProperties.IsPlayerConnectedToGooglePlayService = !status;
            View.ButtonGoogleSignOut.interactable = true;
            if (status)
            {

                View.SetupView(PreviousScreenProperties);
                // After a successful sign-out the player also gets an info alert with the
                // "alert_disconnected" text key.
                ShowTextAlertSignal.Dispatch(new com.elroria.actionRTS.commons.ui.signals.vo.ShowTextAlertVO(TextAlertTypeEnum.Info, "alert_disconnected"));

            }
        }

        private void OnGoogleAchievementsTapped()
        {
            ShowAchievementsUISignal.Dispatch();
        }

        private void OnBackButtonTapped()
        {
            Close();
        }
    }
}
