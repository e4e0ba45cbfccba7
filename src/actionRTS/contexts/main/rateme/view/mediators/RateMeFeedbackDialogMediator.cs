/*
 * Drives the dialog shown after a low rating. Both buttons close it. OK passes the stored
 * navigation callback on to the general feedback dialog through OpenFeedbackDialogSignal. Close
 * runs the callback directly.
 */
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.contexts.main.rateme.view.views;
using com.elroria.actionRTS.contexts.main.rateme.view.vos;
using com.elroria.actionRTS.ui.view.mediators;

namespace com.elroria.actionRTS.contexts.main.rateme.view.mediators
{
    public class RateMeFeedbackDialogMediator :
        DialogMediator<RateMeFeedbackDialogView, RateMeFeedbackDialogPropertiesVO>
    {
        #region Injects

        [Inject]
        public OpenFeedbackDialogSignal OpenFeedbackDialogSignal { get; set; }

        #endregion

        private System.Action callbackNavigationSystem;

        protected override void OnDialogRemove()
        {
        }

        protected override void OnDialogRegister()
        {
            View.Init(OnButtonOk, OnButtonClose);
        }

        protected override void OnPropertiesUpdate(RateMeFeedbackDialogPropertiesVO propertiesVO)
        {
            // The callback arrives through the properties built by
            // OpenRateMeFeedbackDialogCommand.
            this.callbackNavigationSystem = propertiesVO.CallbackNavigationSystem;
        }

        private void OnButtonOk()
        {
            Close();

            // The callback is handed on, not run, so whoever handles the feedback dialog signal is
            // responsible for invoking it.
            OpenFeedbackDialogSignal.Dispatch(new OpenFeedbackDialogVO
            {
                CallbackNavigationSystem = callbackNavigationSystem,
            });
        }

        private void OnButtonClose()
        {
            Close();

            if (this.callbackNavigationSystem != null)
                this.callbackNavigationSystem();
        }
    }
}
