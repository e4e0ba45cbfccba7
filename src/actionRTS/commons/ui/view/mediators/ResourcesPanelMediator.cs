/*
 * Runs the resources panel: it forwards properties to the view, shows a network icon while the
 * client is not logged in, and hides it on login. Resource and hard-currency changes trigger a
 * refresh request built from the panel's last properties, and animation requests are passed to the
 * view. The five signal listeners added at registration are removed in OnPanelRemove, so the two
 * lists must change together.
 */
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.utils.tracking.constants;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.ui.vos;
using System.Collections.Generic;
using com.elroria.network.signals;
using com.elroria.network.enums;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.dallaBex;
using com.elroria.network.vos;
using com.elroria.actionRTS.contexts.main.achievements.view.signals;
using com.elroria.actionRTS.contexts.main.achievements;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class ResourcesPanelMediator : PanelMediator<ResourcesPanelView, ResourcesPanelPropertiesVO>
    {

        #region Injects

        [Inject]
        public OpenShopDialogSignal OpenShopDialogSignal { get; set; }

        [Inject]
        public UpdateResourcesPanelSignal UpdateResourcesPanelSignal { get; set; }

        [Inject]
        public ClientDisconnectedSignal ClientDisconnectedSignal { get; set; }

        [Inject]
        public ClientLoggedInSignal ClientLoggedInSignal { get; set; }

        [Inject]
        public IDallaBex DallaBex { get; set; }

        [Inject]
        public HardCurrencyAddedSignal HardCurrencyAddedSignal { get; set; }

        [Inject]
        public OpenFeedbackDialogSignal OpenFeedbackDialogSignal { get; set; }

        [Inject]
        public ResourcesChangedSignal ResourcesChangedSignal { get; set; }

        [Inject]
        public AnimateResourceDisplaySignal AnimateResourceDisplaySignal { get; set; }

        [Inject]
        public AchievementGameEventSignal AchievementGameEventSignal { get; set; }

        #endregion

        protected override void OnPanelRegister()
        {
            View.SetCallbacks(OnShop, OnFeedback, OnHelp);
            // Only the logged-out case is handled here. The icon's initial state otherwise depends
            // on the view, and the login and disconnect signals switch it afterwards.
            if (!DallaBex.IsLoggedIn())
            {
                View.NetworkIcon.gameObject.SetActive(true);
            }
            ClientDisconnectedSignal.AddListener(OnClientDisconnected);
            ClientLoggedInSignal.AddListener(OnClientLoggedIn);
            HardCurrencyAddedSignal.AddListener(OnHardCurrencyAdded);
            ResourcesChangedSignal.AddListener(OnResourcesChanged);
            AnimateResourceDisplaySignal.AddListener(AnimateResourcesOnChange);
        }

        private void OnClientLoggedIn(NetworkLoginConfirmVO obj)
        {
            View.NetworkIcon.gameObject.SetActive(false);
        }

        private void OnClientDisconnected(DisconnectReason reason)
        {
            View.NetworkIcon.gameObject.SetActive(true);
        }

        protected override void OnPanelRemove()
        {
            ClientDisconnectedSignal.RemoveListener(OnClientDisconnected);
            ClientLoggedInSignal.RemoveListener(OnClientLoggedIn);
            HardCurrencyAddedSignal.RemoveListener(OnHardCurrencyAdded);
            ResourcesChangedSignal.RemoveListener(OnResourcesChanged);
            AnimateResourceDisplaySignal.RemoveListener(AnimateResourcesOnChange);
        }

        private void OnHardCurrencyAdded(int amountAdded)
        {
            UpdatePanel();
        }

        protected override void OnPropertiesUpdate(ResourcesPanelPropertiesVO newScreenProperties)
        {
            View.SetProperties(newScreenProperties);
        }

        #region callbacks & stuff

        private void OnFeedback()
        {
            OpenFeedbackDialogSignal.Dispatch(new OpenFeedbackDialogVO());
        }

        private void OnShop()
        {
            OpenShopDialogSignal.Dispatch(ClickSourceIdConstants.MissingResources, ShopTypeEnum.HardCurrencyShop);
        }

        private void OnHelp()
        {            
            // Unlike the main-menu help, this opens with the battle HUD trigger and limits the
            // pages shown to index 4.
            OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("HelpDialog", "Default"), new HelpDialogPropertiesVO { IsTeaching = false, HelpTrigger = HelpDialogView.HelpTrigger.BattleHudButton, MaxPageIndexShown = 4 }), DialogPriority.ForceForeground);
        }

        /// <summary>
        /// Refreshes the panel and then reports a resources-changed achievement event; the payload
        /// is not read.
        /// </summary>
        private void OnResourcesChanged(ResourcesChangedVO vo)
        {
            UpdatePanel();
            AchievementGameEventSignal.Dispatch(AchievementsGameEvent.ResourcesChanged);
        }

        /// <summary>
        /// Does nothing until properties have been set. Otherwise it carries only the two hide
        /// flags from the last properties, so a refresh keeps the buttons' visibility.
        /// </summary>
        private void UpdatePanel()
        {
            if (PreviousScreenProperties != null)
            {
                UpdateResourcesPanelSignal.Dispatch(new ResourcePanelVO
                {
                    HideFeedbackButton = PreviousScreenProperties.HideFeedbackButton,
                    HideHelpButton = PreviousScreenProperties.HideHelpButton
                });
            }
        }

        private void AnimateResourcesOnChange(Dictionary<int, bool> resourceChangeMap)
        {
            View.AnimateResourceProperty(resourceChangeMap);
        }

        #endregion //callbacks & stuff
    }
}
