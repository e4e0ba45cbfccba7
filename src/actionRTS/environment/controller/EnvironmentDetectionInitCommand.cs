/*
 * Wires three environment commands to the initialization signal and then fires it, so the
 * supported environments are registered, one is detected and then it is set, in that order.
 */
using com.elroria.environment.controller;
using com.elroria.environment.signal;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.framework.api;

namespace com.elroria.actionRTS.environment.controller
{
    public class EnvironmentDetectionInitCommand : Command
    {
        private ICommandBinding initializationBinding;

        public override void Execute()
        {
            // The binding must exist before the dispatch below, and Once limits it to a single
            // firing.
            initializationBinding = commandBinder.Bind<EnvironmentInitializedSignal>().InSequence().Once();
            initializationBinding.To<SupportedEnvironmentsInitCommand>();
            initializationBinding.To<DetectEnvironmentCommand>();
            initializationBinding.To<SetEnvironmentCommand>();

            ((IInstanceProvider)injectionBinder).GetInstance<EnvironmentInitializedSignal>().Dispatch();
        }
    }
}
