/*
 * Displays text produced by caller-supplied functions. Each assignment to CustomLocalizeFunction
 * is added to a multicast delegate, and UpdateText invokes it with the stored value object and
 * writes the result into the Unity Text component. Setting LocalizeVO or calling LoadFromVO stores
 * the object and refreshes immediately.
 */
using com.elroria.actionRTS.localization.config;
using com.elroria.actionRTS.localization.vos;
using Core.Localization;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.localization.view.views
{
    /// <summary>
    /// Translate items in the game.
    /// </summary>
    public class CustomLocalizer : View, ILocalizer
    {
        [UnityEngine.SerializeField]
        private Text _textObject;

        private ILocalizeVO _localizeVO;
        private CustomLocalizerConstants.OnUpdateDelegate _onUpdate;

        public CustomLocalizerConstants.OnUpdateDelegate CustomLocalizeFunction
        {
            // This property is write-only and additive: assigning twice chains both functions, and
            // the text shows the last one's return value.
            set { _onUpdate += value; }
        }

        /// <inheritdoc cref="ILocalizer"/>
        public ILocalizeVO LocalizeVO
        {
            get { return _localizeVO; }
            set
            {
                _localizeVO = value;
                UpdateText();
            }
        }

        /// <inheritdoc cref="ILocalizer"/>
        public Text TextObject
        {
            get { return _textObject; }
            set { _textObject = value; }
        }

        /// <summary>
        /// Updates the text.
        /// </summary>
        public void UpdateText()
        {
            // Before Localize is initialized, or before any function is added, the label is
            // blanked rather than left showing old text.
            if (!Localize.IsInitialized || _onUpdate == null)
            {
                _textObject.text = string.Empty;
                return;
            }

            _textObject.text = _onUpdate(_localizeVO);
        }

        //ILocalizer

        /// <inheritdoc cref="ILocalizer"/>
        public void LoadFromVO(ILocalizeVO vo)
        {
            _localizeVO = vo;
            UpdateText();
        }

        //Reset
        protected void Reset()
        {
            // Unity calls Reset in the editor when the component is added or reset, which picks up
            // a Text component on the same GameObject.
            _textObject = GetComponent<Text>();
        }

        //mandatory declarations for unity
        GameObject ILocalizer.gameObject
        {
            get { return gameObject; }
        }

        /// <inheritdoc cref="ILocalizer"/>
        public ILocalizeVO GetAsVO()
        {
            return _localizeVO;
        }
    }
}
