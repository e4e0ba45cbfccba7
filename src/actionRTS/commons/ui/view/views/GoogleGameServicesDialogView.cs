/*
 * Dialog view for Google game services. InitCallbacks stores the sign-in, sign-out and
 * achievements actions and wires the buttons, and SetupView toggles visibility from the connected
 * flag. Sign-in is shown only when the player is not connected; sign-out, achievements and both
 * notices are shown only when connected. Each of the three Google buttons routes through a private
 * handler that invokes its stored action if one is set.
 */
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class GoogleGameServicesDialogView : DialogScreenView
    {
        public Button ButtonBack;
        public Button ButtonGoogleSignIn;
        public Button ButtonGoogleSignOut;
        public Button ButtonGoogleAchievements;
        public GameObject TextLoggedInNotification;
        public GameObject TextMultipleDeviceNotice;

        private UnityAction OnGoogleSignInCallback;
        private UnityAction OnGoogleSignOutCallback;
        private UnityAction OnGoogleAchievementsCallback;

        /// <summary>
        /// The parameter order differs from the field order: sign-in, achievements, sign-out, back.
        /// Back is added directly as a listener; the other handlers read the fields at click time,
        /// so null actions are ignored. Calling this twice adds every listener twice.
        /// </summary>
        public void InitCallbacks(UnityAction onSignin, UnityAction onAchievements, UnityAction onSignout, UnityAction onBackButton)
        {
            this.OnGoogleSignInCallback = onSignin;
            this.OnGoogleSignOutCallback = onSignout;
            this.OnGoogleAchievementsCallback = onAchievements;

            if (this.ButtonBack != null)
            {
                ButtonBack.onClick.AddListener(onBackButton);
            }

            if (ButtonGoogleSignIn != null)
            {
                ButtonGoogleSignIn.onClick.AddListener(OnGoogleSignInTapped);
            }

            if (ButtonGoogleSignOut != null)
            {
                ButtonGoogleSignOut.onClick.AddListener(OnGoogleSignOutTapped);
            }

            if (ButtonGoogleAchievements != null)
            {
                ButtonGoogleAchievements.onClick.AddListener(OnGoogleAchievementsTapped);
            }
        }

        public void SetupView(GoogleGameServicesDialogPropertiesVO propertiesVo)
        {
            // Requires all five references to be assigned and a non-null properties object, since
            // none is checked here.
            ButtonGoogleSignIn.gameObject.SetActive(!propertiesVo.IsPlayerConnectedToGooglePlayService);
            ButtonGoogleSignOut.gameObject.SetActive(propertiesVo.IsPlayerConnectedToGooglePlayService);
            ButtonGoogleAchievements.gameObject.SetActive(propertiesVo.IsPlayerConnectedToGooglePlayService);

            TextLoggedInNotification.SetActive(propertiesVo.IsPlayerConnectedToGooglePlayService);
            TextMultipleDeviceNotice.SetActive(propertiesVo.IsPlayerConnectedToGooglePlayService);
        }

        private void OnGoogleSignInTapped()
        {
            if (this.OnGoogleSignInCallback != null)
            {
                this.OnGoogleSignInCallback();
            }
        }

        private void OnGoogleSignOutTapped()
        {
            if (this.OnGoogleSignOutCallback != null)
            {
                this.OnGoogleSignOutCallback();
            }
        }

        private void OnGoogleAchievementsTapped()
        {
            if (this.OnGoogleAchievementsCallback != null)
            {
                this.OnGoogleAchievementsCallback();
            }
        }
    }
}
