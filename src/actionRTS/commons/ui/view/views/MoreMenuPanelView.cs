/*
 * A menu panel with toggles for the action camera, music and sound, buttons that forward clicks to
 * caller actions, buttons that open configured web pages, and an alliance button whose clicks are
 * re-raised as this panel's AllianceClicked event. Owners set toggle states through the
 * Set...Toggle methods and attach handlers through the matching callback setters. Awake wires the
 * page buttons and the alliance relay, and OnDestroy removes the relay subscription.
 */
using com.elroria.actionRTS.contexts.main.alliances.view.views;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class MoreMenuPanelView : PanelScreenView
    {
        [SerializeField]
        protected Toggle ActionCameraToggle;

        [SerializeField]
        protected AllianceMainMenuButtonView AllianceButton;

        [SerializeField]
        protected Button FeedbackButton;

        [SerializeField]
        protected Toggle MusicToggle;
        /// <summary>
        /// The page addresses are serialized, so values set in the inspector override these
        /// defaults. Each one is read when its button is clicked.
        /// </summary>
        [SerializeField]
        protected string PrivacyUrl = "https://www.gamepublisher.example/privacy-policy/";

        [SerializeField]
        protected Button PrivacyButton;

        [SerializeField]
        protected Button RankingsButton;

        [SerializeField]
        protected Toggle SoundToggle;

        [SerializeField]
        protected Button SupportButton;

        [SerializeField]
        protected string SupportUrl = "https://support.gamepublisher.example/";

        [SerializeField]
        protected string TermsUrl = "https://www.gamepublisher.example/terms-of-service/";

        [SerializeField]
        protected Button TermsButton;

        [SerializeField]
        protected Button HelpButton;

        [SerializeField]
        protected Button LanguageButton;

        [SerializeField]
        protected Button GooglePlayButton;

        [SerializeField]
        protected Button InventoryButton;

        /// <summary>
        /// Passes the required level and the player's current level through to the alliance button.
        /// </summary>
        public void InitAllianceButton(int requiredPlayerLevel, int currentPlayerLevel)
        {
            AllianceButton.Init(requiredPlayerLevel, currentPlayerLevel);
        }

        /// <summary>
        /// Setting Toggle.isOn fires onValueChanged whenever the value changes, so calling this
        /// after the callback is attached also runs that callback. The music and sound toggles
        /// behave the same way.
        /// </summary>
        public void SetActionCameraToggle(bool isOn)
        {
            ActionCameraToggle.isOn = isOn;
        }

        /// <summary>
        /// Callback setters add listeners without removing earlier ones.
        /// </summary>
        public void SetActionCameraToggleCallback(UnityAction<bool> onActionCameraToggle)
        {
            ActionCameraToggle.onValueChanged.AddListener(onActionCameraToggle);
        }

        public void SetFeedbackCallback(UnityAction onFeedback)
        {
            FeedbackButton.onClick.AddListener(onFeedback);
        }

        public void SetMusicToggle(bool isOn)
        {
            MusicToggle.isOn = isOn;
        }

        public void SetMusicToggleCallback(UnityAction<bool> onMusicToggle)
        {
            MusicToggle.onValueChanged.AddListener(onMusicToggle);
        }

        public void SetRankingsCallback(UnityAction onRankings)
        {
            RankingsButton.onClick.AddListener(onRankings);
        }

        public void SetHelpCallback(UnityAction onHelp)
        {
            HelpButton.onClick.AddListener(onHelp);
        }

        public void SetLanguageCallback(UnityAction onLanguage)
        {
            LanguageButton.onClick.AddListener(onLanguage);
        }

        public void SetGooglePlayButtonCallback(UnityAction OnGooglePlayTapped)
        {
            GooglePlayButton.onClick.AddListener(OnGooglePlayTapped);
        }
        
        public void SetInventoryButtonCallback(UnityAction onInventoryTapped)
        {
            InventoryButton.onClick.AddListener(onInventoryTapped);
        }

        public void SetSoundToggle(bool isOn)
        {
            SoundToggle.isOn = isOn;
        }

        public void SetSoundToggleCallback(UnityAction <bool>onSoundToggle){
            SoundToggle.onValueChanged.AddListener( onSoundToggle );
        }

        protected override void Awake()
        {
            base.Awake();

            SupportButton.onClick.AddListener(() => { Application.OpenURL( SupportUrl ); });
            PrivacyButton.onClick.AddListener(() => { Application.OpenURL(PrivacyUrl); });
            TermsButton.onClick.AddListener(() => { Application.OpenURL(TermsUrl); });
            // Clicks on the alliance button are relayed through OnAllianceClicked to this panel's
            // AllianceClicked event.
            AllianceButton.Clicked += OnAllianceClicked;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Unsubscribes so the alliance button no longer holds this destroyed panel's handler.
            AllianceButton.Clicked -= OnAllianceClicked;
        }

        /// <summary>
        /// Raises AllianceClicked only when it has subscribers; with none, a click does nothing.
        /// </summary>
        private void OnAllianceClicked()
        {
            if (AllianceClicked != null)
                AllianceClicked();
        }

        /// <summary>
        /// Raised on each click of the alliance button once Awake has run.
        /// </summary>
        public event System.Action AllianceClicked;
    }
}
