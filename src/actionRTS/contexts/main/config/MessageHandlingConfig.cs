/*
 * Registers the server message handling and interception pieces with the StrangeIoC injector and
 * maps five signals to the commands that run when they are dispatched. SetupBindings and
 * SetupCommandBindings each call the base version first and then add their own bindings. Most
 * bindings are singletons shared across contexts. The timeout check and disconnection signals are
 * bound without CrossContext, so they stay in the context that applies this config.
 */
using com.elroria.actionRTS.contexts.main.controller.commands.network.factories;

using Extensions.External.DallaBex.messageHandling.controller.commands;
using Extensions.External.DallaBex.messageHandling.signals;

using com.elroria.actionRTS.strangeioc;
using com.elroria.network.messageInterception.controller.commands;
using com.elroria.network.messageInterception.signals;

using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace com.elroria.actionRTS.contexts.main.config
{
    public class MessageHandlingConfig : StrangeConfig
    {
        public MessageHandlingConfig()
        { }

        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            base.SetupBindings(injectionBinder);

            injectionBinder.Bind<SendServerMessageSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<ServerMessageInterceptionModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<RegisterServerMessageInterceptionSignal>().ToSingleton().CrossContext();
            // With no CrossContext, only the context that runs this config holds these two signal
            // instances, and other contexts do not share them.
            injectionBinder.Bind<InterceptionTimeoutCheckSignal>().ToSingleton();
            injectionBinder.Bind<InterceptNetworkDisconnectionSignal>().ToSingleton();
            injectionBinder.Bind<ExternalLogFactory>().ToSingleton().CrossContext();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);

            commandBinder.Bind<SendServerMessageSignal>().To<SendServerMessageCommand>();
            commandBinder.Bind<RegisterServerMessageInterceptionSignal>().To<RegisterServerMessageInterceptionCommand>();
            commandBinder.Bind<InterceptionTimeoutCheckSignal>().To<InterceptionTimeoutCheckCommand>();
            commandBinder.Bind<InterceptNetworkDisconnectionSignal>().To<InterceptNetworkDisconnectionCommand>();
            commandBinder.Bind<ServerMessageReceivedSignal>().To<ServerMessageReceivedCommand>();
        }
    }
}
