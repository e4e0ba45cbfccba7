/*
 * Binds RankingDialogView to RankingDialogMediator, so each such view gets that mediator when it
 * registers.
 */
using com.elroria.actionRTS.contexts.main.rankings.view.mediators;
using com.elroria.actionRTS.contexts.main.rankings.view.views;
using com.elroria.actionRTS.strangeioc;
using strange.extensions.mediation.api;


namespace com.elroria.actionRTS.contexts.main.rankings.config
{
    public class UIRankingsConfig : StrangeConfig
    {
        #region Protected Methods
        protected override void SetupMediatorBindings(IMediationBinder mediationBinder)
        {
            base.SetupMediatorBindings(mediationBinder);

            // Views
            mediationBinder.Bind<RankingDialogView>().To<RankingDialogMediator>();
        }
        #endregion
    }
}
