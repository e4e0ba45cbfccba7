/*
 * Sets up the teachings system: its model, loader, steps builder, DAO and service as cross-context
 * singletons, plus TeachingGameEventSignal. Most command bindings attach Dispatch commands to
 * signals that other configs own, such as dialog opening, first solo mission checks, navigation
 * finishing and scene loading. As a result, those signals also run a command from the teachings
 * controller.
 */
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.dao.impl;
using com.elroria.actionRTS.navigation.signals;
using com.elroria.actionRTS.strangeioc;
using com.elroria.actionRTS.teachings.controller.commands;
using com.elroria.actionRTS.teachings.controller.services;
using com.elroria.actionRTS.teachings.controller.utils;
using com.elroria.actionRTS.teachings.model;
using com.elroria.actionRTS.teachings.signals;
using com.elroria.actionRTS.ui.controller.signals;

using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace com.elroria.actionRTS.contexts.main.config
{
    public class TeachingsConfig : StrangeConfig
    {
        public TeachingsConfig()
        {
        }

        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            base.SetupBindings(injectionBinder);

            injectionBinder.Bind<TeachingsModel>().ToSingleton().CrossContext();
            // The loader and the steps builder are both bound to hard-coded implementations, so
            // changing where teaching data comes from means rebinding these two interfaces.
            injectionBinder.Bind<ITeachingsLoader>().To<HardCodedTeachingsLoader>().ToSingleton().CrossContext();
            injectionBinder.Bind<ITeachingStepsBuilder>().To<HardCodedTeachingStepsBuilder>().ToSingleton().CrossContext();
            injectionBinder.Bind<ITeachingsDAO>().To<TeachingsDAO>().ToSingleton().CrossContext();
            injectionBinder.Bind<ITeachingsService>().To<TeachingsService>().ToSingleton().CrossContext();

            injectionBinder.Bind<TeachingGameEventSignal>().ToSingleton().CrossContext();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);

            commandBinder.Bind<TeachingGameEventSignal>().To<TeachingGameEventCommand>();
            commandBinder.Bind<OpenDialogConfirmSignal>().To<DispatchDialogOpenedCommand>();
            commandBinder.Bind<OpenQuestDialogConfirmSignal>().To<DispatchQuestDialogOpenedCommand>();
            commandBinder.Bind<CheckFirstSoloMissionSignal>().To<DispatchFirstSoloMissionCommand>();
            commandBinder.Bind<CheckFirstSoloMissionDialogSignal>().To<DispatchFirstSoloMisionDialogCommand>();
            commandBinder.Bind<NavigationFinishedSignal>().To<DispatchNavigationFinishedCommand>();
            // GetBinding returns the existing binding for SceneLoadedSignal instead of creating
            // one, so a command binding for that signal must already exist before this runs;
            // otherwise GetBinding returns null and the call to To fails. To then adds
            // DispatchSceneLoadedCommand alongside the commands already bound, rather than
            // replacing them.
            commandBinder.GetBinding<SceneLoadedSignal>().To<DispatchSceneLoadedCommand>();
        }
    }
}
