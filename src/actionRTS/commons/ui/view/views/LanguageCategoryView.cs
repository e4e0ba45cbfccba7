/*
 * One selectable row in the language list: it shows a language's display name and passes its two
 * codes back when clicked.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class LanguageCategoryView : MonoBehaviour
    {
        [SerializeField]
        protected Image Ticket;

        [SerializeField]
        protected Text LanguageName;

        [SerializeField]
        protected Image BackgroundSelected;
        [SerializeField]
        protected Image Background;

        [SerializeField]
        protected Button Button;

        private string LanguageCode;
        private string LanguageCodeISO;

        public void Init(string languageName, string languageCode, string languageCodeISO)
        {
            // Init always resets the row to its unselected look. SetDefault later switches it to
            // the selected background and shows the Ticket image.
            Background.gameObject.SetActive(true);
            BackgroundSelected.gameObject.SetActive(false);
            Ticket.gameObject.SetActive(false);

            LanguageName.text = languageName;
            LanguageCode = languageCode;
            LanguageCodeISO = languageCodeISO;
        }

        public void SetCallback(UnityAction<string, string> onClick)
        {
            // The listener reads the codes at click time, so a later Init changes what gets
            // reported. Each call adds another listener rather than replacing the previous one.
            Button.onClick.AddListener(() =>
            {
                onClick(LanguageCode, LanguageCodeISO);
            });
        }

        public void SetDefault()
        {
            Background.gameObject.SetActive(false);
            BackgroundSelected.gameObject.SetActive(true);
            Ticket.gameObject.SetActive(true);
        }
    }
}
