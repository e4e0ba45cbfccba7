/*
 * Registers the ranking service and signals as cross-context singletons and maps request signals
 * to the commands that handle them. Dispatching a player, alliance or own-player ranking signal
 * runs the matching server command, and the open-dialog signal runs the UI command. The confirm
 * signals are bound only as shared instances, with no command.
 */
using com.elroria.actionRTS.contexts.main.rankings.controller.commands.network;
using com.elroria.actionRTS.contexts.main.rankings.controller.signals;
using com.elroria.actionRTS.contexts.main.rankings.services;
using com.elroria.actionRTS.contexts.main.rankings.services.impl;
using com.elroria.actionRTS.contexts.main.rankings.view.signals;
using com.elroria.actionRTS.strangeioc;
using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace com.elroria.actionRTS.contexts.main.rankings.config
{
    public class RankingsConfig : StrangeConfig
    {
        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            base.SetupBindings(injectionBinder);
            // services
            injectionBinder.Bind<IRankingsService>().To<RankingsService>().ToSingleton().CrossContext();

            // signals
            injectionBinder.Bind<GetPlayerRankingInfoSignal>().ToSingleton().CrossContext();
            // CrossContext shares each singleton with other StrangeIoC contexts, so a signal
            // dispatched in one context reaches listeners in another.
            injectionBinder.Bind<GetAllianceRankingInfoSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetPlayerRankingInfoConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetAllianceRankingInfoConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetOwnPlayerRankingInfoSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetOwnPlayerRankingInfoConfirmSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<OpenRankingDialogSignal>().ToSingleton().CrossContext();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);
            // Network Commands

            commandBinder.Bind<GetPlayerRankingInfoSignal>().To<GetPlayerRankingInfoServerCommand>();
            // Each dispatch of these signals creates and runs a new instance of the bound command,
            // which receives the signal's payload by injection.
            commandBinder.Bind<GetAllianceRankingInfoSignal>().To<GetAllianceRankingInfoServerCommand>();

            commandBinder.Bind<GetOwnPlayerRankingInfoSignal>().To<GetOwnPlayerRankingInfoServerCommand>();

            // UI Commands
            commandBinder.Bind<OpenRankingDialogSignal>().To<controller.commands.ui.OpenRankingDialogCommand>();
        }
    }
}
