/*
 * Payload for ShowTextAlertSignal holding an alert type and a localized text id, optionally with
 * replacements, filled in by its constructors.
 */
using System.Collections;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.localization.vos;

namespace com.elroria.actionRTS.commons.ui.signals.vo
{
    public class ShowTextAlertVO
    {
        /// <summary>
        /// Leaves Text null and Type at its default value, for use with object initializers.
        /// </summary>
        public ShowTextAlertVO()
        {
            
        }

        public ShowTextAlertVO(TextAlertTypeEnum type, string textId)
        {
            Type = type;
            Text = new TextLocalizeVO() { TextId = textId };
        }

        /// <summary>
        /// Works like the two-argument form but also sets Replacements on the TextLocalizeVO.
        /// </summary>
        public ShowTextAlertVO(TextAlertTypeEnum type, string textId, Hashtable replacements)
        {
            Type = type;
            Text = new TextLocalizeVO() { TextId = textId, Replacements = replacements };
        }

        public TextLocalizeVO Text { get; set; }

        public TextAlertTypeEnum Type { get; set; }
    }
}
