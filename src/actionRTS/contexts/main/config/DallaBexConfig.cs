/*
 * Wires the client networking layer for injection: a server configuration asset, one shared
 * IDallaBex instance, and the signals that report connection, registration and login events. Seven
 * of those signals are then mapped to tracking commands. ServerMessageReceivedSignal and
 * ClientReconnectionFailedSignal are only made injectable and get no command here.
 */
namespace com.elroria.actionRTS.contexts.main.config
{
    using com.elroria.actionRTS.contexts.main.controller.commands.dallaBex;
    using com.elroria.actionRTS.strangeioc;
    using com.elroria.dallaBex;
    using com.elroria.network.model;
    using com.elroria.network.signals;
    using Extensions.External.DallaBex.messageHandling.signals;
    using strange.extensions.command.api;
    using strange.extensions.injector.api;
    using strange.framework.api;
    using UnityEngine;

    public class DallaBexConfig : StrangeConfig
    {
        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            base.SetupBindings(injectionBinder);
            // Resources.Load reads the asset at this path from a Resources folder and returns null
            // when there is none. The loaded object itself is what gets injected for
            // IServerConfigurationModel, so it has to be of a type that implements that interface.
            object serverConfiguration = Resources.Load("Configurations/ServerConfiguration");
            // This binds to an object rather than a type, so no instance is constructed and every
            // injection receives this one loaded asset. There is no ToSingleton because the single
            // instance already exists.
            injectionBinder.Bind<IServerConfigurationModel>().To(serverConfiguration).CrossContext();
            injectionBinder.Bind<IDallaBex>().To<DallaBex>().ToSingleton().CrossContext();
            injectionBinder.Bind<ServerMessageReceivedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ClientConnectedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ClientDisconnectedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ClientConnectionFailedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ClientRegisteredSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ClientRegistrationFailSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ClientLoggedInSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ClientLoggingInFailSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ClientReconnectionFailedSignal>().ToSingleton().CrossContext();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);
            // Each connection event signal runs a new tracking command on every dispatch.
            commandBinder.Bind<ClientDisconnectedSignal>().To<TrackClientDisconnectedCommand>();
            commandBinder.Bind<ClientConnectedSignal>().To<TrackClientConnectedCommand>();
            commandBinder.Bind<ClientConnectionFailedSignal>().To<TrackClientConnectionFailedCommand>();
            commandBinder.Bind<ClientRegisteredSignal>().To<TrackClientRegisteredCommand>();
            commandBinder.Bind<ClientRegistrationFailSignal>().To<TrackClientRegistrationFailCommand>();
            commandBinder.Bind<ClientLoggedInSignal>().To<TrackClientLoggedInCommand>();
            commandBinder.Bind<ClientLoggingInFailSignal>().To<TrackClientLoggingInFailCommand>();
        }
    }
}
