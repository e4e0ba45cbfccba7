/*
 * Stores the ISO 3166 country code from IOSLanguageDetectionPlugin as the model's
 * DeviceCountryCode.
 */
using com.elroria.assetbundle.locale.model;

namespace com.elroria.assetbundle.locale.controller.ios {
    public class ReadCountryIosCommand : strange.extensions.command.impl.Command {

        [Inject]
        public ILocaleModel LocaleModel { private get; set; }

        public override void Execute() {
            LocaleModel.DeviceCountryCode = IOSLanguageDetectionPlugin.GetISO3166CountryCode();
        }
    }
}
