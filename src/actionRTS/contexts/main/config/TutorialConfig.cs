/*
 * Registers the tutorial model, DAO, loader and service as cross-context bindings, plus
 * TutorialFinishedSignal, which runs TutorialFinishedCommand when dispatched. Base bindings are
 * applied first in both overrides.
 */
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.dao.impl;
using com.elroria.actionRTS.strangeioc;
using com.elroria.actionRTS.tutorial.controller.commands;
using com.elroria.actionRTS.tutorial.controller.services;
using com.elroria.actionRTS.tutorial.controller.utils;
using com.elroria.actionRTS.tutorial.model;
using com.elroria.actionRTS.tutorial.signals;

using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace com.elroria.actionRTS.contexts.main.config
{
    public class TutorialConfig : StrangeConfig
    {
        public TutorialConfig()
        {
        }

        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            base.SetupBindings(injectionBinder);

            injectionBinder.Bind<TutorialModel>().ToSingleton().CrossContext();
            // Unlike the other bindings, ITutorialDAO has no ToSingleton, so StrangeIoC builds a
            // new TutorialDAO for each injection instead of sharing one. TeachingsConfig, by
            // contrast, binds its DAO as a singleton.
            injectionBinder.Bind<ITutorialDAO>().To<TutorialDAO>().CrossContext();
            injectionBinder.Bind<ITutorialLoader>().To<HardCodedTutorialLoader>().ToSingleton().CrossContext();
            injectionBinder.Bind<ITutorialService>().To<TutorialService>().ToSingleton().CrossContext();

            injectionBinder.Bind<TutorialFinishedSignal>().ToSingleton().CrossContext();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);

            commandBinder.Bind<TutorialFinishedSignal>().To<TutorialFinishedCommand>();
        }
    }
}
