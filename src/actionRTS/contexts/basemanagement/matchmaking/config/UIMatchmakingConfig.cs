/*
 * Registers the matchmaking UI with StrangeIoC. Three dialog-opening signals each trigger their
 * own command. Three dialog views are each paired with a mediator, which StrangeIoC attaches when
 * such a view registers with the context.
 */
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.commands.ui;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.mediators;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.ui;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.views;
using com.elroria.actionRTS.strangeioc;
using strange.extensions.mediation.api;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.config
{
    public class UIMatchmakingConfig : StrangeConfig
    {
        protected override void SetupCommandBindings(strange.extensions.command.api.ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);
            commandBinder.Bind<OpenMatchmakingDialogSignal>().To<OpenMatchmakingDialogCommand>();
            commandBinder.Bind<OpenEnemyFoundDialogSignal>().To<OpenEnemyFoundDialogCommand>();
            commandBinder.Bind<OpenLookingForOpponentDialogSignal>().To<OpenLookingForOpponentDialogCommand>();
        }

        protected override void SetupMediatorBindings(IMediationBinder mediationBinder)
        {
            base.SetupMediatorBindings(mediationBinder);
            // Each view type here maps to exactly one mediator type.
            mediationBinder.Bind<MatchmakingDialogView>().To<MatchmakingDialogMediator>();
            mediationBinder.Bind<LookingForOpponentDialogView>().To<LookingForOpponentDialogMediator>();
            mediationBinder.Bind<EnemyFoundDialogView>().To<EnemyFoundDialogMediator>();
        }
    }
}
