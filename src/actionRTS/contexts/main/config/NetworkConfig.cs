/*
 * Binds the client's server handshake signals as cross-context singletons: connecting, zone
 * selection, version check, login, player registration, ping and first sync. Each request signal
 * maps to one command. The four Confirm signals are bound as singletons but get no command here,
 * so dispatching one only reaches listeners added to that shared instance. Both overrides set up
 * the base bindings first.
 */
using com.elroria.actionRTS.contexts.main.controller.commands.network;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.startup.commands;
using com.elroria.actionRTS.strangeioc;
using com.elroria.dallaBex.controller.commands;
using com.elroria.network.controller.commands;
using com.elroria.network.signals;

using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace com.elroria.actionRTS.contexts.main.config
{
    public class NetworkConfig : StrangeConfig
    {
        public NetworkConfig()
        { }

        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            base.SetupBindings(injectionBinder);

            injectionBinder.Bind<ConnectToServerSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<NetworkZoneSelectionSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<NetworkZoneSelectionConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<NetworkVersionCheckSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<NetworkVersionCheckConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<NetworkLoginSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<NetworkLoginConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<NetworkRegisterPlayerSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<NetworkRegisterPlayerConfirmSignal>().ToSingleton().CrossContext();
            // PingPongSignal and FirstSyncFinishedSignal have no Confirm counterpart here, and
            // each maps straight to one command below.
            injectionBinder.Bind<PingPongSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<FirstSyncFinishedSignal>().ToSingleton().CrossContext();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);

            // When one of these signals is dispatched, StrangeIoC creates the bound command,
            // injects it and executes it with the signal's arguments.
            commandBinder.Bind<ConnectToServerSignal>().To<ConnectToServerCommand>();
            commandBinder.Bind<NetworkZoneSelectionSignal>().To<NetworkZoneSelectionServerCommand>();
            commandBinder.Bind<NetworkVersionCheckSignal>().To<NetworkVersionCheckServerCommand>();
            commandBinder.Bind<NetworkLoginSignal>().To<NetworkLoginServerCommand>();
            commandBinder.Bind<NetworkRegisterPlayerSignal>().To<NetworkRegisterPlayerServerCommand>();
            commandBinder.Bind<PingPongSignal>().To<PingPongCommand>();
            commandBinder.Bind<FirstSyncFinishedSignal>().To<FirstSyncFinishedServerCommand>();
        }
    }
}
