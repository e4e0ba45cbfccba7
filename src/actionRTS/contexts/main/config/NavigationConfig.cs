/*
 * Wires the navigation flow into StrangeIoC: five navigation signals, the NavigationModel and the
 * INavigationHandlerService, all as singletons shared across contexts, so every context sees one
 * instance. Three of the signals start a command when dispatched. NavigationPerformActionsSignal
 * and NavigationFinishedSignal get no command here, although TeachingsConfig maps
 * NavigationFinishedSignal to DispatchNavigationFinishedCommand.
 */
using com.elroria.actionRTS.navigation.controller.commands;
using com.elroria.actionRTS.navigation.controller.services;
using com.elroria.actionRTS.navigation.model;
using com.elroria.actionRTS.navigation.signals;
using com.elroria.actionRTS.strangeioc;

using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace com.elroria.actionRTS.contexts.main.config
{
    public class NavigationConfig : StrangeConfig
    {
        public NavigationConfig()
        { }

        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            base.SetupBindings(injectionBinder);

            injectionBinder.Bind<NavigationCheckSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<NavigationPerformActionsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<NavigationActionFinishedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<NavigationStepWasSkippedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<NavigationFinishedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<NavigationModel>().ToSingleton().CrossContext();
            // Consumers inject the interface, so swapping the implementation only needs this line
            // changed. Because there is a single shared instance, any state it keeps is seen by
            // all contexts.
            injectionBinder.Bind<INavigationHandlerService>().To<NavigationHandlerService>().ToSingleton().CrossContext();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);

            commandBinder.Bind<NavigationCheckSignal>().To<NavigationCheckCommand>();
            commandBinder.Bind<NavigationActionFinishedSignal>().To<NavigationActionFinishedCommand>();
            commandBinder.Bind<NavigationStepWasSkippedSignal>().To<NavigationStepWasSkippedCommand>();
        }
    }
}
