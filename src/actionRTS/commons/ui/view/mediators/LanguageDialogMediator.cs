/*
 * Lets the player pick a language. Tapping a language in the view opens a confirmation dialog for
 * that choice, and once a language has finished loading the mediator reloads a reset scene. The
 * view callbacks and the LanguageLoadedSignal listener are set up on register, and only the
 * listener is removed again on remove.
 */
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.localization.signals;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.ui.vos;
using Core.Localization;
using UnityEngine.SceneManagement;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class LanguageDialogMediator : DialogMediator<LanguageDialogView, LanguageDialogPropertiesVO>
    {
        #region injections

        [Inject]
        public LanguageLoadedSignal LanguageLoadedSignal { get; set; }
        #endregion

        #region IMediator

        protected override void OnDialogRegister()
        {
            View.SetCallbacks(OnClose, OnLanguageClick);

            // Listening is tied to the dialog's registration, so a language loaded while this
            // dialog is not registered triggers no reload from here.
            LanguageLoadedSignal.AddListener(OnLanguageLoadedSignal);
        }

        protected override void OnDialogRemove()
        {
            LanguageLoadedSignal.RemoveListener(OnLanguageLoadedSignal);
        }
        #endregion

        #region DialogMediator

        protected override void OnPropertiesUpdate(LanguageDialogPropertiesVO newScreenProperties)
        {
            View.SetProperties(newScreenProperties);
        }
        #endregion

        #region private Methods

        private void OnClose()
        {
            Close();
        }

        private void OnLanguageLoadedSignal(string newLanguage)
        {
            // The scene name is SceneEnum.Reset joined to the suffix "Scene", the same naming the
            // main menu mediator uses to compare active scene names.
            var scene = SceneEnum.Reset + "Scene";
            SceneManager.LoadScene(scene);
        }

        private void OnLanguageClick(string languageCode, string languageCodeISO)
        {
            var propertiesVo = new LanguageConfirmationDialogPropertiesVO();
            propertiesVo.Code = languageCode;
            // The display name comes from a localization key built from the code: for example,
            // code "fr" looks up "language_native_fr".
            propertiesVo.Name = Localize.Text("language_native_" + languageCode); ;
            propertiesVo.CodeISO = languageCodeISO;

            var dialogVo = new OpenDialogVO(new ScreenIdentifier("LanguageConfirmationDialog", "Default"), propertiesVo);
            OpenDialogSignal.Dispatch(dialogVo, DialogPriority.ForceForeground);
        }
        #endregion
    }
}
