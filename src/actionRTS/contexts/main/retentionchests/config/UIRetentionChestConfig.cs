/*
 * Pairs the PvE retention chest dialog view and the PvP retention chest view with their mediators.
 */
using com.elroria.actionRTS.contexts.main.retentionchests.view.mediators;
using com.elroria.actionRTS.contexts.main.retentionchests.view.views;
using com.elroria.actionRTS.strangeioc;
using strange.extensions.mediation.api;

namespace com.elroria.actionRTS.contexts.main.retentionchests.config
{
    public class UIRetentionChestConfig : StrangeConfig
    {
        protected override void SetupMediatorBindings(IMediationBinder mediationBinder)
        {
            mediationBinder.Bind<RetentionChestPveDialogView>()
                .To<RetentionChestPveDialogMediator>();

            mediationBinder.Bind<RetentionChestPvpView>()
                .To<RetentionChestPvpMediator>();
        }
    }
}
