/*
 * Makes the server cheat signals injectable across contexts and maps each one to the command that
 * carries it out. SendServerCheatSignal pairs with SendServerCheatConfirmSignal, which is bound
 * but gets no command here. The eight other signals each map to one command with a matching name.
 */
namespace com.elroria.actionRTS.contexts.main.config
{
    using com.elroria.actionRTS.contexts.main.cheats.controller.commands.network;
    using com.elroria.actionRTS.contexts.main.cheats.controller.commands.network.@base;
    using com.elroria.actionRTS.contexts.main.cheats.view.signals;
    using com.elroria.actionRTS.contexts.main.controller.commands.network;
    using com.elroria.actionRTS.contexts.main.controller.signals.server;
    using com.elroria.actionRTS.contexts.main.signals;
    using com.elroria.actionRTS.strangeioc;
    using strange.extensions.command.api;
    using strange.extensions.injector.api;

    public class CheatConfig : StrangeConfig
    {
        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            // The base call comes first so that the bindings StrangeConfig makes are kept.
            base.SetupBindings(injectionBinder);
            // The singleton binding gives every injector the same signal object, so a Dispatch
            // from any class reaches the command bound for it below. CrossContext lets other
            // contexts inject that same object.
            injectionBinder.Bind<SendServerCheatSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SendServerCheatConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SetPropertyCheatSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<IntervalSpentCheatSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<TriggerPaymentCheatSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ActivePrimeDayCheatSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SetPointEventPointsCheatSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<FillHighscoreCheatSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AddRewardPackageCheatSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<TriggerPrivatePrimeTimeCheatSignal>().ToSingleton().CrossContext();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);
            // Every dispatch of a bound signal creates and runs a new instance of its command. The
            // confirm signal has no entry here, so dispatching it runs no command from this class.
            commandBinder.Bind<SendServerCheatSignal>().To<SendServerCheatCommand>();
            commandBinder.Bind<SetPropertyCheatSignal>().To<SetPropertyCheatCommand>();
            commandBinder.Bind<IntervalSpentCheatSignal>().To<IntervalSpentCheatCommand>();
            commandBinder.Bind<TriggerPaymentCheatSignal>().To<TriggerPaymentCheatCommand>();
            commandBinder.Bind<ActivePrimeDayCheatSignal>().To<ActivePrimeDayCheatCommand>();
            commandBinder.Bind<SetPointEventPointsCheatSignal>().To<SetPointEventPointsCheatCommand>();
            commandBinder.Bind<FillHighscoreCheatSignal>().To<FillHighscoreCheatCommand>();
            commandBinder.Bind<AddRewardPackageCheatSignal>().To<AddRewardPackageCheatCommand>();
            commandBinder.Bind<TriggerPrivatePrimeTimeCheatSignal>().To<TriggerPrivatePrimeTimeCheatCommand>();
        }
    }
}
