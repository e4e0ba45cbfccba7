/*
 * Shows a loading circle panel that uses no properties and closes itself when either a battle sync
 * confirmation or a language-loaded notification arrives. Both listeners are added on register and
 * removed on remove, so the panel reacts only while it is registered.
 */
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.localization.signals;
using com.elroria.actionRTS.ui.view.mediators;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class LoadingCirclePanelMediator : PanelMediator<LoadingCirclePanelView, LoadingCirclePropertiesVO>
    {
        #region injections

        [Inject]
        public BattleSyncConfirmSignal BattleSyncConfirmSignal { get; set; }

        [Inject]
        public LanguageLoadedSignal LanguageLoadedSignal { get; set; }
        #endregion

        #region PanelMediator

        protected override void OnPanelRegister()
        {
            BattleSyncConfirmSignal.AddListener(OnBattleSyncConfirm);

            LanguageLoadedSignal.AddListener(OnLanguageLoadedSignal);
        }

        protected override void OnPanelRemove()
        {
            BattleSyncConfirmSignal.RemoveListener(OnBattleSyncConfirm);

            LanguageLoadedSignal.RemoveListener(OnLanguageLoadedSignal);
        }

        /// <summary>
        /// The properties carry nothing this panel uses, so updates are ignored.
        /// </summary>
        protected override void OnPropertiesUpdate(LoadingCirclePropertiesVO newScreenProperties)
        {

        }
        #endregion

        #region private Methods

        private void OnLanguageLoadedSignal(string newLanguage)
        {
            Close();
        }

        private void OnBattleSyncConfirm(BattleSyncConfirmVo vo, CommandStatusEnum status)
        {
            // Closes on every confirmation whatever its status, so a failed sync also dismisses
            // the circle.
            Close();
        }
        #endregion
    }
}
