/*
 * Asks the player to confirm a language switch and hands the chosen language's ISO code to the yes
 * callback.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui.view.views;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class LanguageConfirmationDialogView : DialogScreenView
    {
        [SerializeField]
        protected Button NoButton;

        [SerializeField]
        protected Button YesButton;

        [SerializeField]
        protected TextLocalizer Message;

        private string LanguageCodeISO;

        public void SetProperties(LanguageConfirmationDialogPropertiesVO newScreenProperties)
        {
            // The text is set to a localization key, and its {LANGUAGE} placeholder is then
            // replaced with the language's display name.
            Message.Text = "changeLanguage_confirmation_text";
            Message.AddReplacement("{LANGUAGE}", newScreenProperties.Name);
            LanguageCodeISO = newScreenProperties.CodeISO;
        }

        public void SetCallbacks(UnityAction onClose, UnityAction<string> onClickYes)
        {
            NoButton.onClick.AddListener(onClose);
            // The ISO code is read at click time, so SetProperties can run before or after
            // SetCallbacks.
            YesButton.onClick.AddListener(()=>{
                onClickYes(LanguageCodeISO);
            });
        }
    }
}
