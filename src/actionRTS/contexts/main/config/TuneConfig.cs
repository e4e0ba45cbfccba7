/*
 * Sets up Tune bindings. It loads a configuration asset from Unity Resources, binds it as
 * ITuneConfiguration, registers four Tune signals, maps two of them to commands and maps the
 * tracking view to its mediator. TuneDisableSignal and TuneMeasureSessionSignal get no command
 * here.
 */
using com.elroria.actionRTS.strangeioc;
using com.elroria.tune.controller.commands;
using com.elroria.tune.signals;
using com.elroria.tune.view.mediators;
using com.elroria.tune.view.views;

using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

using TuneSDK;

using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.config
{
    public class TuneConfig : StrangeConfig
    {
        public TuneConfig()
            : base()
        { }

        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            base.SetupBindings(injectionBinder);

            // Resources.Load looks up the path under a Resources folder and returns null when no
            // asset is found there. The loaded asset must implement ITuneConfiguration, because
            // this object is what injection hands out for that interface.
            Object tuneConfiguration = Resources.Load("Configurations/TuneConfiguration");
            // The cast to object selects the To(object) overload, which binds the loaded instance
            // itself rather than a type to construct.
            injectionBinder.Bind<ITuneConfiguration>().To((object)tuneConfiguration).ToSingleton().CrossContext();

            injectionBinder.Bind<TuneDisableSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<TuneMeasureSessionSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<TuneTrackLevelSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<TuneTrackTutorialCompleteSignal>().ToSingleton().CrossContext();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);

            commandBinder.Bind<TuneTrackLevelSignal>().To<TuneTrackLevelCommand>();
            commandBinder.Bind<TuneTrackTutorialCompleteSignal>().To<TuneTrackTutorialCompleteCommand>();
        }

        protected override void SetupMediatorBindings(IMediationBinder mediationBinder)
        {
            base.SetupMediatorBindings(mediationBinder);

            mediationBinder.Bind<TuneTrackingView>().To<TuneTrackingMediator>();
        }
    }
}
