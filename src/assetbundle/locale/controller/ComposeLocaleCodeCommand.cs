/*
 * Strange command that joins the device language and country codes already in the locale model
 * into one locale code, stores it back and logs it.
 */
using com.elroria.assetbundle.locale.model;
using com.elroria.ggLog;
using System.Text;

namespace com.elroria.assetbundle.locale.controller {

    public class ComposeLocaleCodeCommand : strange.extensions.command.impl.Command {

        [Inject]
        public ILocaleModel LocaleModel { private get; set; }

        public override void Execute() {
            LocaleModel.LocaleCode = ComposeLanguageLocaleCode();
            GGLog.Log(UnityEngine.LogType.Log, "Current device locale: "+LocaleModel.LocaleCode, LogMessageType.Localization);
        }

        /// <summary>
        /// Joins with an underscore, e.g. "de" and "AT" give "de_AT"; a null part appends nothing,
        /// e.g. "_AT".
        /// </summary>
        private string ComposeLanguageLocaleCode() {
            var sb = new StringBuilder();
            sb.Append(LocaleModel.DeviceLanguageCode);
            sb.Append("_");
            sb.Append(LocaleModel.DeviceCountryCode);
            return sb.ToString();
        }
    }
}
