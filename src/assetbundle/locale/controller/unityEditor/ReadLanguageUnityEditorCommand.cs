/*
 * Reads a two-letter ISO 639-1 language code from the thread culture and stores it in the locale
 * model. It falls back to the installed UI culture and maps the invariant culture to English.
 */
using System.Globalization;
using System.Threading;
using com.elroria.assetbundle.locale.model;
using strange.extensions.command.impl;

namespace com.elroria.assetbundle.locale.controller.unityEditor
{
    public class ReadLanguageUnityEditorCommand : Command
    {
        [Inject] public ILocaleModel LocaleModel { private get; set; }


        public ReadLanguageUnityEditorCommand()
        {
        }


        public override void Execute()
        {
            // For a de-DE thread culture this yields "de".
            string localeCode = Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName;
            
            if (string.IsNullOrEmpty(localeCode))
            {
                // Used only when the thread culture gives an empty name.
                localeCode = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName;
            }

           
            //Fail Save for Invariant Culture
            if (localeCode == "iv")
            {
                // The invariant culture reports "iv", which names no real language.
                localeCode = "en";
            }


            LocaleModel.DeviceLanguageCode = localeCode;
        }
    }
}
