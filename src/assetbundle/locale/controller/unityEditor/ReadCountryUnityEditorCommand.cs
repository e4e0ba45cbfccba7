/*
 * Derives the editor's country code from the current UI culture name, falling back to the
 * installed UI culture and then to "en-US".
 */
using System.Globalization;
using System.Threading;
using com.elroria.assetbundle.locale.model;
using com.elroria.ggLog;

namespace com.elroria.assetbundle.locale.controller.unityEditor {
    public class ReadCountryUnityEditorCommand : strange.extensions.command.impl.Command {

        [Inject]
        public ILocaleModel LocaleModel { private get; set; }

        public override void Execute() {
            string getCountry = Thread.CurrentThread.CurrentUICulture.Name;

            if (string.IsNullOrEmpty(getCountry)) {
                getCountry = CultureInfo.InstalledUICulture.Name;
            }

            if (string.IsNullOrEmpty(getCountry)) {
                getCountry = "en-US";
            }

            // "de-DE" splits into "de" and "DE", giving country DE; a neutral name such as "de"
            // has one part and takes the fallback.
            var splittedDeviceInfo = getCountry.Split('-');
            if (splittedDeviceInfo.Length >= 2) {
                LocaleModel.DeviceCountryCode = splittedDeviceInfo[1];
            } else {
                GGLog.Log(UnityEngine.LogType.Error, "Country region code could not be splitted, maybe detection failed. Tried: " + getCountry + " Fallback to en-US", LogMessageType.Localization);
                // Only the fallback also sets the language; the success path leaves it untouched.
                LocaleModel.DeviceLanguageCode = "en";
                LocaleModel.DeviceCountryCode = "US";
            }
        }
    }
}
