/*
 * Shows one text alert at a time. Awake maps each alert type to one of three localizer fields.
 * SetupTextAlertPanel then clears and hides all of them, fires the FadeIn trigger, loads the alert
 * text into the localizer for the requested type and shows it. FadeOutPanel only fires the FadeOut
 * trigger. Setup depends on Awake having built the map first.
 */
namespace com.elroria.actionRTS.commons.ui.view.views {
    using System.Collections.Generic;
    using com.elroria.actionRTS.commons.ui.utils.enums;
    using com.elroria.actionRTS.commons.ui.vos;
    using com.elroria.actionRTS.localization.view.views;
    using com.elroria.actionRTS.ui.view.views;
    using com.elroria.ggLog;
    using UnityEngine;

    public class TextAlertPanelView : PanelScreenView {

        public Animator ContentAnimation;

        public float TextVisiblityInSec = 4f;

        public TextLocalizer TextInfo;

        public TextLocalizer TextSpecial;

        public TextLocalizer TextWarn;

        /// <summary>
        /// Built in Awake and null before then. A key whose inspector field was left empty maps to
        /// a null value, which the loops below skip.
        /// </summary>
        private Dictionary<TextAlertTypeEnum, TextLocalizer> textLocalizers;

        public void FadeOutPanel() {
            ContentAnimation.SetTrigger("FadeOut");
        }

        public void SetupTextAlertPanel(TextAlertPropertiesVO propertiesVo) {
            // Guards against a call made before Awake has run, when the map does not exist yet.
            if (textLocalizers == null) {
                GGLog.LogError("Text localizers not initialized.", LogMessageType.UserInterface);
                return;
            }

            // Resets every localizer, so text from an earlier alert of another type does not stay
            // visible next to the new one.
            foreach (var pair in textLocalizers) {
                var localizer = pair.Value;
                if (localizer != null) {
                    localizer.gameObject.SetActive(false);
                    localizer.TextObject.text = string.Empty;
                }
            }

            // Fires before the lookup, so if the type has no localizer the panel still fades in
            // with every text hidden and empty.
            ContentAnimation.SetTrigger("FadeIn");

            TextLocalizer alertLocalizer;
            if (!textLocalizers.TryGetValue(propertiesVo.AlertType, out alertLocalizer) || alertLocalizer == null) {
                GGLog.LogError("No text localizer found for text alert type " + propertiesVo.AlertType, LogMessageType.UserInterface);
                return;
            }

            alertLocalizer.LoadFromVO(propertiesVo.AlertTextVO);
            alertLocalizer.gameObject.SetActive(true);
        }

        protected override void Awake() {
            base.Awake();

            // Assigned through the indexer, so a repeated Awake would overwrite entries rather
            // than throw on duplicate keys.
            textLocalizers = new Dictionary<TextAlertTypeEnum, TextLocalizer>();
            textLocalizers[TextAlertTypeEnum.Info] = TextInfo;
            textLocalizers[TextAlertTypeEnum.Warn] = TextWarn;
            textLocalizers[TextAlertTypeEnum.Special] = TextSpecial;
        }
    }
}
