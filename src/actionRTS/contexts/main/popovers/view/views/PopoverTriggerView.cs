/*
 * Defines the texts a popover button shows and raises ShowPopover when the button is clicked.
 * Texts can be set in the Inspector or replaced from code through AddText and SetText. A mediator
 * listens to the event and sends the request on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.elroria.actionRTS.localization.vos;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.main.popovers.view.views
{
    [Serializable]
    public class PopoverText
    {
        /// <summary>
        /// Alignment of text in popover box.
        /// </summary>
        [Tooltip("Alignment of text in popover box")]
        public TextAlignment TextAlignment;


        /// <summary>
        /// Popover text to show.
        /// </summary>
        [Tooltip("Popover text to show")]
        public string TextId;

        /// <summary>
        /// Unity's serializer does not store Hashtable fields, so these replacements cannot be set
        /// in the Inspector and are filled from code such as AddText.
        /// </summary>
        public Hashtable TextReplacements;
    }

    public sealed class PopoverTriggerView : View
    {
        #region Inspector fields

        [Tooltip("Target area the popover refers to")]
        public RectTransform TargetArea;

        public List<PopoverText> Texts;

        [Tooltip("Button that triggers the popover")]
        public Button Trigger;
        #endregion


        #region Events

        public event Action ShowPopover;
        #endregion


        #region Public Methods

        public void AddText(string textId, Hashtable textReplacements = null, TextAlignment textAlignment = TextAlignment.Left)
        {
            Texts.Add(new PopoverText
            {
                TextId = textId,
                TextReplacements = textReplacements,
                TextAlignment = textAlignment
            });
        }

        /// <summary>
        /// Replaces all texts with one left-aligned text that keeps the given replacements.
        /// </summary>
        public void SetText(TextLocalizeVO popoverText)
        {
            Texts.Clear();
            AddText(popoverText.TextId, popoverText.Replacements);
        }

        /// <summary>
        /// Same as above, but without replacements.
        /// </summary>
        public void SetText(string popoverTextId)
        {
            Texts.Clear();
            AddText(popoverTextId);
        }
        #endregion


        #region Unity Methods

        protected override void Awake()
        {
            base.Awake();
            // The listener is added in Awake and removed in OnDestroy, so clicks stop reaching the
            // handler once the view is destroyed.
            Trigger.onClick.AddListener(OnShowPopover);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Trigger.onClick.RemoveListener(OnShowPopover);
        }
        #endregion


        #region Event Handling

        private void OnShowPopover()
        {
            // Copying the delegate first avoids calling null if the last subscriber is removed
            // between the check and the call.
            Action handler = ShowPopover;
            if (handler != null) handler();
        }
        #endregion


        #region Utility Methods

        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor; it fills empty
        /// references from the same GameObject.
        /// </summary>
        private void Reset()
        {
            if (Trigger == null)
            {
                Trigger = GetComponent<Button>();
            }

            if (TargetArea == null)
            {
                TargetArea = GetComponent<RectTransform>();
            }
        }
        #endregion
    }
}
