using System;
using Core.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.main.view.views
{
    /// <summary>
    /// The loading screen shown while connecting and between scenes: a status line, a loading tip,
    /// progress bars, and a warning with one button when loading cannot go on. Texts are given as
    /// localization keys.
    /// </summary>
    public class LoadingPanelView : MonoBehaviour
    {
        [SerializeField]
        protected Text StatusText;

        [SerializeField]
        protected Text TipText;

        [SerializeField]
        protected GameObject[] ProgressBars;

        [SerializeField]
        protected GameObject WarningContainer;

        [SerializeField]
        protected Text WarningText;

        [SerializeField]
        protected Button WarningButton;

        [SerializeField]
        protected Text WarningButtonText;

        private string text;
        private string loadingTipText;
        private Action warningAction;

        public static LoadingPanelView Instance { get; private set; }

        /// <summary>
        /// Localization key of the status line.
        /// </summary>
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                if (StatusText != null)
                {
                    StatusText.text = Localize.Text(value);
                }
            }
        }

        /// <summary>
        /// Localization key of the tip shown under the status.
        /// </summary>
        public string LoadingTipText
        {
            get { return loadingTipText; }
            set
            {
                loadingTipText = value;
                if (TipText != null)
                {
                    TipText.text = string.IsNullOrEmpty(value) ? string.Empty : Localize.Text(value);
                }
            }
        }

        public bool IsWarningShown { get; private set; }

        public void Awake()
        {
            Instance = this;
            if (WarningButton != null)
            {
                WarningButton.onClick.AddListener(OnWarningButton);
            }

            if (WarningContainer != null)
            {
                WarningContainer.SetActive(false);
            }
        }

        public void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        public void HideProgressBars()
        {
            if (ProgressBars == null)
            {
                return;
            }

            for (int i = 0; i < ProgressBars.Length; i++)
            {
                if (ProgressBars[i] != null)
                {
                    ProgressBars[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Shows a warning with one button; the button hides the warning and runs the action.
        /// </summary>
        public void ShowWarning(string textId, string buttonTextId, Action onButton)
        {
            IsWarningShown = true;
            warningAction = onButton;
            if (WarningContainer != null)
            {
                WarningContainer.SetActive(true);
            }

            if (WarningText != null)
            {
                WarningText.text = Localize.Text(textId);
            }

            if (WarningButtonText != null)
            {
                WarningButtonText.text = Localize.Text(buttonTextId);
            }
        }

        public void OnWarningButton()
        {
            IsWarningShown = false;
            if (WarningContainer != null)
            {
                WarningContainer.SetActive(false);
            }

            Action action = warningAction;
            warningAction = null;
            if (action != null)
            {
                action();
            }
        }
    }
}
