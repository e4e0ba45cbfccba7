/*
 * Registers the localization feature with the StrangeIoC framework. It binds one shared
 * localization service and three shared signals, all visible to other contexts. Two of the signals
 * are wired to commands that run when they are dispatched, and views bound under ILocalizer get a
 * LocalizerMediator.
 */
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.startup.commands;
using com.elroria.actionRTS.localization.controller.commands;
using com.elroria.actionRTS.localization.controller.services;
using com.elroria.actionRTS.localization.controller.services.impl;
using com.elroria.actionRTS.localization.signals;
using com.elroria.actionRTS.localization.view.mediators;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.strangeioc;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace com.elroria.actionRTS.contexts.main.config
{
    public class LocalizationConfig : StrangeConfig
    {
        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            // The base bindings are set up first. ToSingleton makes every injection of these types
            // receive the same instance, and CrossContext makes that instance visible to other
            // contexts.
            base.SetupBindings(injectionBinder);
            injectionBinder.Bind<ILocalizationService>().To<LocalizationService>().ToSingleton().CrossContext();
            injectionBinder.Bind<SetLanguageSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<LocalizationInitSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<LanguageLoadedSignal>().ToSingleton().CrossContext();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);

            // Dispatching LocalizationInitSignal runs a LocalizationInitCommand, and
            // SetLanguageSignal runs a SetLanguageCommand. LanguageLoadedSignal has no command
            // binding in this config.
            commandBinder.Bind<LocalizationInitSignal>().To<LocalizationInitCommand>();
            commandBinder.Bind<SetLanguageSignal>().To<SetLanguageCommand>();
        }

        protected override void SetupMediatorBindings(IMediationBinder mediationBinder)
        {
            base.SetupMediatorBindings(mediationBinder);
            // Views bound under the ILocalizer interface are paired with a LocalizerMediator.
            mediationBinder.Bind<ILocalizer>().To<LocalizerMediator>();
        }
    }
}
