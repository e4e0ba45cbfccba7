/*
 * Shows the prime-day reward dialog with the properties it receives; its single callback only
 * closes it.
 */
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui.view.mediators;
using Core.Localization;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class PrimeDayRewardDialogMediator : DialogMediator<PrimeDayRewardDialogView, PrimeDaysDialogPropertiesVO>
    {

        protected override void OnDialogRegister()
        {
            View.SetCallbacks(OnClose);
        }

        protected override void OnDialogRemove()
        {
        }

        /// <summary>
        /// Each properties update is handed straight to the view, so the dialog shows whatever was
        /// pushed last.
        /// </summary>
        protected override void OnPropertiesUpdate(PrimeDaysDialogPropertiesVO newScreenProperties)
        {
            View.SetProperties(newScreenProperties);
        }

        private void OnClose()
        {
            Close();
        }

    }
}
