/*
 * Stores the ISO 639 language code from IOSLanguageDetectionPlugin as the model's
 * DeviceLanguageCode.
 */
using com.elroria.assetbundle.locale.model;

namespace com.elroria.assetbundle.locale.controller.ios {
    public class ReadLanguageIosCommand : strange.extensions.command.impl.Command {

        [Inject]
        public ILocaleModel LocaleModel { private get; set; }

        public override void Execute() {
            LocaleModel.DeviceLanguageCode = IOSLanguageDetectionPlugin.GetISO639LanguageCode();
        }
    }
}
