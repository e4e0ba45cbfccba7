/*
 * Maps the player name dialog view to its mediator, after running the base class's mediator setup.
 */
using com.elroria.actionRTS.strangeioc;

using strange.extensions.mediation.api;

using com.elroria.actionRTS.contexts.main.playername.view.views;
using com.elroria.actionRTS.contexts.main.playername.view.mediators;

namespace com.elroria.actionRTS.contexts.main.playername.config
{
    public class UIPlayerNameConfig : StrangeConfig
    {
        protected override void SetupMediatorBindings(IMediationBinder mediationBinder)
        {
            base.SetupMediatorBindings(mediationBinder);

            mediationBinder.Bind<PlayerNameDialogView>().To<PlayerNameDialogMediator>();
        }
    }
}
