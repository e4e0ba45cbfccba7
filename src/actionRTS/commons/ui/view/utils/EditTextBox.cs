using System;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.utils
{
    /// <summary>
    /// A text that can be edited in place: when the component is enabled its input field can be
    /// edited, and finishing an edit that changed the text raises ChangeText with the new text.
    /// Setting Text from code raises nothing.
    /// </summary>
    public class EditTextBox : MonoBehaviour
    {
        public event Action<string> ChangeText;

        [SerializeField]
        protected InputField Input;

        [SerializeField]
        protected Text Label;

        private string text = string.Empty;

        public string Text
        {
            get { return text; }
            set
            {
                text = value ?? string.Empty;
                if (Label != null)
                {
                    Label.text = text;
                }
                if (Input != null)
                {
                    Input.text = text;
                }
            }
        }

        protected void Awake()
        {
            if (Input != null)
            {
                Input.onEndEdit.AddListener(OnEndEdit);
                Input.interactable = enabled;
            }
        }

        protected void OnEnable()
        {
            if (Input != null)
            {
                Input.interactable = true;
            }
        }

        protected void OnDisable()
        {
            if (Input != null)
            {
                Input.interactable = false;
                // An edit left open is dropped, the shown text stays the confirmed one.
                Input.text = text;
            }
        }

        protected void OnDestroy()
        {
            if (Input != null)
            {
                Input.onEndEdit.RemoveListener(OnEndEdit);
            }
        }

        private void OnEndEdit(string newText)
        {
            if (!enabled || newText == text)
            {
                return;
            }

            var changeTextEvent = ChangeText;
            if (changeTextEvent != null)
            {
                changeTextEvent(newText);
            }
        }
    }
}
