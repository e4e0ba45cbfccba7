/*
 * Wires the matchmaking flow into StrangeIoC. Every signal of the flow is bound as a singleton, so
 * the commands and other classes that inject the same signal type share one instance. Five request
 * signals are also bound to the commands that run when they are dispatched. The confirm signals
 * and the opponent-info signal get no command here, and only carry results to whoever listens to
 * them.
 */
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.commands.logic;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.commands.network;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.logic;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.logic;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.network;
using com.elroria.actionRTS.strangeioc;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.config
{
    public class MatchmakingConfig : StrangeConfig
    {
        protected override void SetupBindings(strange.extensions.injector.api.IInjectionBinder injectionBinder)
        {
            // The base bindings run first, so this config only adds to them.
            base.SetupBindings(injectionBinder);
            // Without ToSingleton each injection would receive its own signal instance, and a
            // dispatch would not reach listeners registered on another instance.
            injectionBinder.Bind<FindPvpOpponentSignal>().ToSingleton();
            injectionBinder.Bind<FindPvpOpponentConfirmSignal>().ToSingleton();
            injectionBinder.Bind<GetOldPvpOpponentSignal>().ToSingleton();
            injectionBinder.Bind<GetOldPvpOpponentConfirmSignal>().ToSingleton();
            injectionBinder.Bind<PvpOpponentInfoReceivedSignal>().ToSingleton();
            injectionBinder.Bind<ServerStartPvpBattleSignal>().ToSingleton();
            injectionBinder.Bind<ServerStartPvpBattleConfirmSignal>().ToSingleton();
            injectionBinder.Bind<CancelFindPvpOpponentSignal>().ToSingleton();
            injectionBinder.Bind<CancelFindPvpOpponentConfirmSignal>().ToSingleton();
            injectionBinder.Bind<StartPvpBattleSignal>().ToSingleton();
            injectionBinder.Bind<StartPvpBattleConfirmSignal>().ToSingleton();
        }

        protected override void SetupCommandBindings(strange.extensions.command.api.ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);
            // Binding a signal to a command makes each dispatch create and execute a new instance
            // of that command, with the dispatch arguments available for injection.
            commandBinder.Bind<FindPvpOpponentSignal>().To<FindPvpOpponentServerCommand>();
            commandBinder.Bind<GetOldPvpOpponentSignal>().To<GetOldPvpOpponentServerCommand>();
            commandBinder.Bind<ServerStartPvpBattleSignal>().To<ServerStartPvpBattleServerCommand>();
            commandBinder.Bind<CancelFindPvpOpponentSignal>().To<CancelFindPvpOpponentServerCommand>();
            commandBinder.Bind<StartPvpBattleSignal>().To<StartPvpBattleCommand>();
        }
    }
}
