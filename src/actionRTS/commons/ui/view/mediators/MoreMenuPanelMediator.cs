/*
 * Drives the more-menu panel. On registration it loads the stored sound, music and action-camera
 * flags into the view and gives the view one callback per button; those callbacks either write
 * user preferences and mute audio, or dispatch signals that open other dialogs. The alliance
 * button follows the component's enable state instead: it is refreshed from the required and
 * current player levels on enable and after each level-up event.
 */
using com.elroria.actionRTS.contexts.main.alliances.controller.services;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.ui;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.rankings.enums;
using com.elroria.actionRTS.contexts.main.rankings.view.signals;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.vos;
using Core.Localization;
using System.Collections;
using System.Collections.Generic;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.assetbundle.locale.model;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class MoreMenuPanelMediator : PanelMediator<MoreMenuPanelView>
    {
        #region Injects
        //Services
        [Inject]
        public IAllianceService AllianceService { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        //Signals
        [Inject]
        public OpenAllianceDialogSignal OpenAllianceDialogSignal { get; set; }

        [Inject]
        public OpenFeedbackDialogSignal OpenFeedbackDialogSignal { get; set; }

        [Inject]
        public OpenRankingDialogSignal OpenRankingDialogSignal { get; set; }

        [Inject]
        public PlayerLevelUpEventSignal PlayerLevelUpEventSignal { get; set; }

        [Inject]
        public ShowTextAlertSignal ShowTextAlertSignal { get; set; }

        [Inject]
        public OpenInventoryDialogSignal OpenInventoryDialogSignal { get; set; }

        [Inject]
        public IUserPrefsService UserPrefsService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public ILocaleModel LocaleModel { get; set; }
        #endregion



        #region Lifecycle

        /// <summary>
        /// The view gets the stored "off" flags as toggle states, so a toggle shown as on means the
        /// feature is off. The toggle callbacks keep that meaning by storing their value directly
        /// as the Off preference.
        /// </summary>
        protected override void OnPanelRegister()
        {
            View.SetSoundToggle(UserPrefsService.IsSoundOff);
            View.SetMusicToggle(UserPrefsService.IsMusicOff);
            View.SetActionCameraToggle(UserPrefsService.IsActionCameraOff);
            View.SetSoundToggleCallback(OnSoundToggle);
            View.SetMusicToggleCallback(OnMusicToggle);
            View.SetActionCameraToggleCallback(OnActionCameraToggle);
            View.SetFeedbackCallback(OnFeedbackButton);
            View.SetRankingsCallback(OnOpenRankings);
            View.SetHelpCallback(OnOpenHelp);
            View.SetLanguageCallback(OnLanguage);
            View.SetGooglePlayButtonCallback(OnGooglePlayTapped);
            View.SetInventoryButtonCallback(OnInventoryTapped);
        }

        /// <summary>
        /// Left empty because the level-up listener and the AllianceClicked handler are added in
        /// OnEnable and removed in OnDisable, not at registration.
        /// </summary>
        protected override void OnPanelRemove()
        {
        }

        /// <summary>
        /// Runs on every enable, so the alliance button reflects the player's level each time the
        /// panel reappears. The additions here must stay paired with the removals in OnDisable, or
        /// a disable/enable cycle would attach the handlers twice.
        /// </summary>
        private void OnEnable()
        {
            InitAllianceButton();
            PlayerLevelUpEventSignal.AddListener(OnPlayerLevelUpEvent);
            View.AllianceClicked += OnOpenAlliance;
        }

        private void OnDisable()
        {
            PlayerLevelUpEventSignal.RemoveListener(OnPlayerLevelUpEvent);
            View.AllianceClicked -= OnOpenAlliance;
        }

        /// <summary>
        /// Both levels are read fresh on each call, so a level reached since the panel opened is
        /// picked up.
        /// </summary>
        private void InitAllianceButton()
        {
            View.InitAllianceButton(AllianceService.GetRequiredPlayerLevel(), GameEntityService.GetOwnPlayer().GetCurrentLevel());
        }

        #region callbacks & stuff
        /// <summary>
        /// isOn is stored as the Off flag, so switching the toggle on disables the action camera.
        /// </summary>
        private void OnActionCameraToggle(bool isOn)
        {
            UserPrefsService.IsActionCameraOff = isOn;
        }

        private void OnFeedbackButton()
        {
            OpenFeedbackDialogSignal.Dispatch(new OpenFeedbackDialogVO());
        }

        /// <summary>
        /// Stores the flag and applies the mute at once through the audio manager singleton.
        /// </summary>
        private void OnMusicToggle(bool isOn)
        {
            UserPrefsService.IsMusicOff = isOn;
            AudioManager.Instance.MuteMusic(isOn);
        }

        /// <summary>
        /// Rechecks the level at click time instead of relying on the button state. Example: with a
        /// required level of 10 and a player level of 8, 10 &lt;= 8 is false, so a negative alert
        /// is shown with 10 under the {PLAYERLEVEL} key; at level 10 or higher the alliance dialog
        /// opens.
        /// </summary>
        private void OnOpenAlliance()
        {
            int requiredPlayerLevel = AllianceService.GetRequiredPlayerLevel();
            bool isPlayerHighEnough = requiredPlayerLevel <= GameEntityService.GetOwnPlayer().GetCurrentLevel();
            if (isPlayerHighEnough)
            {
                OpenAllianceDialogSignal.Dispatch(new OpenAllianceDialogVO());
            }
            else
            {
                ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Negative, "generic_information_levelRequirement", new Hashtable { { "{PLAYERLEVEL}", requiredPlayerLevel } }));
            }
        }

        private void OnOpenRankings()
        {
            OpenRankingDialogSignal.Dispatch(RankingType.PvpPoints);
        }

        /// <summary>
        /// Builds one entry per supported language. The node's Name serves as the code, and the
        /// display name is localised from "language_native_" plus that code. An entry is marked
        /// default only when its code equals the current language code, so if nothing matches, no
        /// entry is marked.
        /// </summary>
        private void OnLanguage()
        {
            LanguageDialogPropertiesVO languageProperties = new LanguageDialogPropertiesVO();

            List<ILanguageItemNodeVO> languages = StaticDataService.GetSupportedLanguages();

            for (int i = 0; i < languages.Count; i++)
            {
                ILanguageItemNodeVO languageVO = languages[i];

                bool isCurrentLanguage = LocaleModel.CurrentLanguageCode == languageVO.Name;

                languageProperties.LanguageList.Add(new LanguageVO
                {
                    Code = languageVO.Name,
                    isDefault = isCurrentLanguage,
                    Name = Localize.Text(("language_native_" + languageVO.Name)),
                    CodeISO = languageVO.LanguageCodeISO
                });
            }

            OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("LanguageDialog", "Default"), languageProperties), DialogPriority.ForceForeground);
        }

        /// <summary>
        /// Opens help outside teaching mode, tagged as triggered from the main menu button.
        /// </summary>
        private void OnOpenHelp()
        {
            OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("HelpDialog", "Default"), new HelpDialogPropertiesVO { IsTeaching = false, HelpTrigger = HelpDialogView.HelpTrigger.MainMenuButton }), DialogPriority.ForceForeground);
        }

        /// <summary>
        /// The level-up payload is ignored; any level-up just refreshes the alliance button.
        /// </summary>
        private void OnPlayerLevelUpEvent(List<PlayerLevelUpEventVO> vo)
        {
            InitAllianceButton();
        }

        /// <summary>
        /// Same inverted meaning as the music toggle: on stores IsSoundOff as true and mutes sound
        /// effects.
        /// </summary>
        private void OnSoundToggle(bool isOn)
        {
            UserPrefsService.IsSoundOff = isOn;
            AudioManager.Instance.MuteSoundEffects(isOn);
        }

        /// <summary>
        /// Passes the Google Play connection flag as it stands when the button is tapped.
        /// </summary>
        private void OnGooglePlayTapped()
        {
            OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("GoogleGameServicesDialog", "Default"), new GoogleGameServicesDialogPropertiesVO()
            {
                IsPlayerConnectedToGooglePlayService = UserPrefsService.IsPlayerConnectedToGooglePlayService
            }), DialogPriority.ForceForeground);
        }

        private void OnInventoryTapped()
        {
            OpenInventoryDialogSignal.Dispatch();
        }
        #endregion //callbacks & stuff
        #endregion Lifecycle
    }
}
