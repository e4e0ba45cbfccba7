/*
 * Wires the feedback dialog's buttons to caller-supplied actions: back, send with the typed
 * message, and one open-url action shared by the support, terms and privacy buttons. SetProperties
 * clears the input and shows the version text each time the dialog is filled.
 */
using System;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    /// <summary>
    /// Lets the player write feedback or open the support, terms and privacy pages. Sending needs a
    /// non-blank message.
    /// </summary>
    public class FeedbackDialogView : DialogScreenView
    {
        public Button BackButton;
        public Button SendMessageButton;
        public InputField MessageInput;
        public Text VersionText;
        public Button SupportButton;
        public Button TermsButton;
        public Button PrivacyButton;
        public string SupportUrl;
        public string TermsUrl;
        public string PrivacyUrl;

        public void SetCallbacks(Action onBack, Action<string> onSendMessage, Action<string> onOpenUrl)
        {
            BackButton.onClick.AddListener(() => onBack());
            SendMessageButton.onClick.AddListener(() =>
            {
                string message = MessageInput.text;
                // Blank or whitespace-only input sends nothing; otherwise the message is sent
                // trimmed, e.g. "  hi " becomes "hi".
                if (!string.IsNullOrEmpty(message) && message.Trim().Length > 0)
                {
                    onSendMessage(message.Trim());
                }
            });
            // Each url is read through a lambda when its button is tapped, so a url changed after
            // wiring is still the one opened.
            AddUrlButton(SupportButton, () => SupportUrl, onOpenUrl);
            AddUrlButton(TermsButton, () => TermsUrl, onOpenUrl);
            AddUrlButton(PrivacyButton, () => PrivacyUrl, onOpenUrl);
        }

        public void SetProperties(FeedbackDialogPropertiesVO properties)
        {
            MessageInput.text = string.Empty;
            // A null version shows as empty text.
            VersionText.text = properties.Version ?? string.Empty;
        }

        private static void AddUrlButton(Button button, Func<string> url, Action<string> onOpenUrl)
        {
            // Any of the three link buttons may be left unassigned and is then skipped.
            if (button != null)
            {
                button.onClick.AddListener(() => onOpenUrl(url()));
            }
        }
    }
}
