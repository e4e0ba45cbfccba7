/*
 * Describes a confirmation dialog: a title, localized description entries and buttons, with a
 * generated unique id for each instance. Buttons and descriptions are appended through AddButton
 * and AddDescription.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.elroria.actionRTS.localization.vos;
using strange.extensions.mediation.impl;

namespace com.elroria.actionRTS.commons.ui.vos
{
    public class OpenConfirmationDialogVO
    {
        // NOTE: DO NOT SERIALIZE THIS CLASS!
        private static int nextUniqueId;

        private readonly List<TextLocalizeVO> descriptions = new List<TextLocalizeVO>();

        public OpenConfirmationDialogVO()
        {
            // Incremented before use, so the first instance gets "Confirm#1" and the second gets
            // "Confirm#2".
            nextUniqueId++;
            UniqueId = "Confirm#" + nextUniqueId;

            Title = "Unknown";
            Buttons = new List<ConfirmationButtonVO>();
        }

        public List<ConfirmationButtonVO> Buttons { get; set; }

        /// <summary>
        /// Returns the internal list itself, so items added through this property land in the same
        /// collection that AddDescription fills.
        /// </summary>
        public IList<TextLocalizeVO> Descriptions
        {
            get { return descriptions; }
        }

        public string Title { get; set; }

        public string UniqueId { get; set; }

        public void AddButton(string text, bool isRed = false, Action onClick = null)
        {
            Buttons.Add(new ConfirmationButtonVO(text, isRed, onClick));
        }

        /// <summary>
        /// Replacements may be left null; they are stored as given on the new TextLocalizeVO.
        /// </summary>
        public void AddDescription(string textId, Hashtable replacements = null)
        {
            descriptions.Add(
                new TextLocalizeVO
                {
                    TextId = textId,
                    Replacements = replacements
                }
            );
        }
    }
}
