/*
 * Dialog mediator that asks the player to confirm a language change. On yes, it shows the loading
 * circle, dispatches the chosen language code and closes the dialog. Closing without confirming
 * changes nothing.
 */
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.localization.signals;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.commons.ui.signals;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class LanguageConfirmationDialogMediator : DialogMediator<LanguageConfirmationDialogView, LanguageConfirmationDialogPropertiesVO>
    {
        [Inject]
        public SetLanguageSignal SetLanguageSignal { get; set; }

        [Inject]
        public ShowLoadingCircleSignal ShowLoadingCircleSignal { get; set; }

        protected override void OnDialogRegister()
        {
            View.SetCallbacks(OnClose, OnClickYes);
        }

        protected override void OnDialogRemove()
        {
        }

        protected override void OnPropertiesUpdate(LanguageConfirmationDialogPropertiesVO newScreenProperties)
        {
            View.SetProperties(newScreenProperties);
        }

        private void OnClose()
        {
            Close();
        }

        private void OnClickYes(string languageCode)
        {
            // The loading circle is shown before the language signal goes out, and the dialog
            // closes after both.
            ShowLoadingCircleSignal.Dispatch();
            SetLanguageSignal.Dispatch(languageCode);

            Close();
        }
    }
}
