/*
 * Adds the saga map's two UI view-to-mediator bindings, for the stage dialog and the HUD panel, on
 * top of the common UI configuration. The base call sets up that configuration's own mediator
 * bindings first.
 */
using strange.extensions.command.api;
using strange.extensions.mediation.api;
using strange.extensions.signal.api;
using strange.extensions.signal.impl;
using com.elroria.actionRTS.commons.ui.config;
using com.elroria.actionRTS.contexts.sagamap.view.views.ui;
using com.elroria.actionRTS.contexts.sagamap.view.mediators.ui;


namespace com.elroria.actionRTS.contexts.sagamap.config
{
  public class UISagaMapConfig : UICommonConfig
  {
    
    public UISagaMapConfig() 
    {
    
    }

    protected override void SetupMediatorBindings(IMediationBinder mediationBinder)
    {
      base.SetupMediatorBindings(mediationBinder);

      mediationBinder.Bind<SagaMapStageDialogView>().To<SagaMapStageDialogMediator>();
      mediationBinder.Bind<SagaMapHudPanelView>().To<SagaMapHudPanelMediator>();
    }

  }
}
