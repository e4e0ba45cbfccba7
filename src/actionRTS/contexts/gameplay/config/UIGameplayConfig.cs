/*
 * Extends the common UI configuration with gameplay screens. After the base bindings it adds three
 * commands that open or update gameplay panels and dialogs. It also pairs each gameplay view type
 * with the mediator that StrangeIoC attaches when a view of that type appears. Each override calls
 * its base first, so the common UI bindings are in place before the gameplay ones.
 */
using com.elroria.actionRTS.commons.ui.config;
using com.elroria.actionRTS.contexts.gameplay.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.signals.ui;
using com.elroria.actionRTS.contexts.gameplay.view.mediators.ui;
using com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl;
using com.elroria.actionRTS.contexts.main.healthbars.view.views;
using strange.extensions.command.api;
using strange.extensions.mediation.api;

namespace com.elroria.actionRTS.contexts.gameplay.config
{
    public class UIGameplayConfig : UICommonConfig
    {
        #region Methods

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);

            commandBinder.Bind<OpenSupportToolsPanelSignal>()
                         .To<gameplay.controller.commands.ui.OpenSupportToolsPanelCommand>();
            commandBinder.Bind<UpdateSupportToolsPanelSignal>()
                         .To<gameplay.controller.commands.ui.UpdateSupportToolsPanelCommand>();
            // This command comes from the gameplay controller commands namespace, not the ui
            // sub-namespace the two commands above use.
            commandBinder.Bind<OpenBattleDetailDialogSignal>()
                         .To<gameplay.controller.commands.OpenBattleDetailDialogCommand>();
        }

        protected override void SetupMediatorBindings(IMediationBinder mediationBinder)
        {
            base.SetupMediatorBindings(mediationBinder);

            // GAMEPLAY
            mediationBinder.Bind<HudPanelView>().To<HudPanelMediator>();
            mediationBinder.Bind<UnitPanelView>().To<UnitPanelMediator>();
            mediationBinder.Bind<SupportToolsPanelView>().To<SupportToolsPanelMediator>();
            mediationBinder.Bind<BattleResultDialogView>().To<BattleResultDialogMediator>();
            mediationBinder.Bind<BattleDetailDialogView>().To<BattleDetailDialogMediator>();
            // The health bar view type comes from the main context's healthbars package. Here it
            // gets a gameplay-specific mediator instead.
            mediationBinder.Bind<HealthBarPanelView>().To<GameplayHealthBarPanelMediator>();
            mediationBinder.Bind<view.views.GameplayWeatherEffectsPanelView>().To<view.mediators.GameplayWeatherEffectsPanelMediator>();
        }

        #endregion
    }
}
