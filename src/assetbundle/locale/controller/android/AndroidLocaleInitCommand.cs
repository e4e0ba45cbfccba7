/*
 * Binds LocaleInitializedSignal once to read country, then language, then compose the code, and
 * dispatches it at once. The compose step reads both codes, so it must stay last.
 */
using com.elroria.assetbundle.locale.signal;
using strange.extensions.command.api;

namespace com.elroria.assetbundle.locale.controller.android {
    public class AndroidLocaleInitCommand : strange.extensions.command.impl.Command {

        private ICommandBinding initializationBinding;

        public override void Execute() {
            initializationBinding = commandBinder.Bind<LocaleInitializedSignal>().InSequence().Once()
                                                 .To<ReadCountryAndroidCommand>()
                                                 .To<ReadLanguageAndroidCommand>()
                                                 .To<ComposeLocaleCodeCommand>();

            injectionBinder.GetInstance<LocaleInitializedSignal>().Dispatch();
        }
    }
}
