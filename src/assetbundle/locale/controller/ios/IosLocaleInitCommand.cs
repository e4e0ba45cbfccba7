/*
 * Binds LocaleInitializedSignal once to read country, then language, then compose the locale code,
 * and dispatches it at once; composing last lets it see both codes.
 */
using com.elroria.assetbundle.locale.signal;
using strange.extensions.command.api;

namespace com.elroria.assetbundle.locale.controller.ios {
    public class IosLocaleInitCommand : strange.extensions.command.impl.Command {

        private ICommandBinding initializationBinding;

        public override void Execute() {
            initializationBinding = commandBinder.Bind<LocaleInitializedSignal>().InSequence().Once()
                                                 .To<ReadCountryIosCommand>()
                                                 .To<ReadLanguageIosCommand>()
                                                 .To<ComposeLocaleCodeCommand>();

            injectionBinder.GetInstance<LocaleInitializedSignal>().Dispatch();
        }
    }
}
