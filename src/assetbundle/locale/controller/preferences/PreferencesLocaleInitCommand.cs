/*
 * Overrides the detected locale with one saved in user preferences, only when it is present and
 * has exactly two underscore-separated parts; otherwise it logs and leaves the model unchanged.
 */
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.assetbundle.locale.model;
using com.elroria.ggLog;

namespace com.elroria.assetbundle.locale.controller.preferences {

    public class PreferencesLocaleInitCommand : strange.extensions.command.impl.Command {

        [Inject]
        public IUserPrefsService UserPrefsService { private get; set; }

        [Inject]
        public ILocaleModel LocaleModel { private get; set; }

        public override void Execute() {
            string storedLocale = UserPrefsService.Language;
            string logMessage = "Locale code stored in preferences: ";

            // Null or empty means no saved choice, so detection stands.
            if (string.IsNullOrEmpty(storedLocale)) {
                GGLog.Log(UnityEngine.LogType.Log, logMessage + "is not set.", LogMessageType.Localization);
                return;
            }

            var splittedLocale = storedLocale.Split('_');

            // "en_US" splits into "en" and "US"; "en" or "zh_Hant_TW" gives one or three parts and
            // is rejected.
            if (splittedLocale.Length == 2) {
                // Sets the Current codes, not the Device fields the detection commands fill.
                LocaleModel.LocaleCode = storedLocale;
                LocaleModel.CurrentLanguageCode = splittedLocale[0];
                LocaleModel.CurrentCountryCode = splittedLocale[1];
                GGLog.Log(UnityEngine.LogType.Log, logMessage + storedLocale, LogMessageType.Localization);
            } else {
                GGLog.Log(UnityEngine.LogType.Warning, "Malformed locale in preferences: " + storedLocale + ", using automatic language detection", LogMessageType.Localization);
            }
        }
    }
}
