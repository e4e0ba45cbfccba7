/*
 * Copies the language code from the injected Android bridge into the model's DeviceLanguageCode,
 * which ComposeLocaleCodeCommand later combines.
 */
using com.elroria.assetbundle.locale.model;
using com.elroria.assetbundle.utils.android;

namespace com.elroria.assetbundle.locale.controller.android {

    public class ReadLanguageAndroidCommand : strange.extensions.command.impl.Command {

        [Inject]
        public ILocaleModel LocaleModel { private get; set; }

        [Inject]
        public AndroidNativeSdkBridge AndroidNativeSdkBridge { private get; set; }

        public override void Execute() {
            LocaleModel.DeviceLanguageCode = AndroidNativeSdkBridge.GetLanguage();
        }
    }
}
