using System;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.main.chats.view.views
{
    /// <summary>
    /// Text field with a send button: raises Send with the typed text and clears the field.
    /// Empty input is not sent.
    /// </summary>
    public class ChatInputView : MonoBehaviour
    {
        public event Action<string> Send;

        [SerializeField]
        protected InputField Input;

        [SerializeField]
        protected Button SendButton;

        protected void Awake()
        {
            if (SendButton != null)
            {
                SendButton.onClick.AddListener(OnSendClicked);
            }
        }

        protected void OnDestroy()
        {
            if (SendButton != null)
            {
                SendButton.onClick.RemoveListener(OnSendClicked);
            }
        }

        private void OnSendClicked()
        {
            if (Input == null || string.IsNullOrEmpty(Input.text))
            {
                return;
            }

            string text = Input.text;
            Input.text = string.Empty;

            var sendEvent = Send;
            if (sendEvent != null)
            {
                sendEvent(text);
            }
        }
    }
}
