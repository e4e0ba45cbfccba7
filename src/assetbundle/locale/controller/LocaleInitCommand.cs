/*
 * Binds LocaleMappingsDoneSignal once, in sequence, to Android locale detection and then the
 * stored preference, and dispatches it at once, so a saved locale overwrites the detected code.
 */
using com.elroria.assetbundle.locale.controller.android;
using com.elroria.assetbundle.locale.controller.preferences;
using com.elroria.assetbundle.locale.signal;
using strange.extensions.command.api;

namespace com.elroria.assetbundle.locale.controller {

    public class LocaleInitCommand : strange.extensions.command.impl.Command {

        private ICommandBinding initializationBinding;

        public override void Execute() {
            //listen for fact that all commands have been executed
            initializationBinding = commandBinder.Bind<LocaleMappingsDoneSignal>().InSequence().Once().To<AndroidLocaleInitCommand>().To<PreferencesLocaleInitCommand>();

            //raise signal
            injectionBinder.GetInstance<LocaleMappingsDoneSignal>().Dispatch();
        }
    }
}
