/*
 * Refreshes the unit list inside the dialog that is currently open, then dispatches that dialog
 * again so the new list is shown. Only the stage dialog and the enemy found dialog are handled;
 * any other current dialog is left as it is. The stage dialog uses its level's allowed unit type,
 * while the enemy found dialog lists units of both types.
 */
using strange.extensions.command.impl;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.ui.controller.services;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.contexts.main.utils;
using com.elroria.actionRTS.contexts.sagamap.view.mediators.ui.vos;
using strange.extensions.signal.impl;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.mediators.vos;
using com.elroria.actionRTS.balancing.gen.enums;

namespace com.elroria.actionRTS.contexts.sagamap.controller.commands
{
  public class UpdateUnitInfoForDialogCommand : Command
  {
    

    [Inject]
    public IGameEntityService GameEntityService
    { 
      get;
      set;
    }

    [Inject]
    public IStaticDataService StaticDataService
    { 
      get;
      set;
    }

    [Inject]
    public IDialogService DialogService
    { 
      get;
      set;
    }

    [Inject]
    public IFormulaService FormulaService
    {
      get;
      set;
    }

    [Inject]
    public OpenDialogSignal OpenDialogSignal
    {
      get;
      set;
    }


    public UpdateUnitInfoForDialogCommand() 
    {
    
    }

    public override void Execute()
    {
      OpenDialogVO dialog = DialogService.CurrentDialog;
      var dialogAssetId = dialog.Id.AssetId;
      // The outer check skips all other dialogs without dispatching anything; the inner check
      // picks which properties type to cast to.
      if (dialogAssetId == "StageDialog" || dialogAssetId == "EnemyFoundDialog")
      {
        if (dialogAssetId == "StageDialog")
        {
          // The properties object is updated in place, so dispatching the same CurrentDialog again
          // carries the new list.
          SagaMapStageDialogPropertiesVO properties = dialog.Properties as SagaMapStageDialogPropertiesVO;
          var unitTypeAllowed = StaticDataService.GetAllowedUnitTypeForSagaMapLevel(properties.ID);
          properties.UnitInfoList = UnitUtils.GetUnitInfoList(GameEntityService, StaticDataService, FormulaService, unitTypeAllowed);
        }
        else
        {
          EnemyFoundDialogPropertiesVO properties = dialog.Properties as EnemyFoundDialogPropertiesVO;
          properties.UnitInfoList = UnitUtils.GetUnitInfoList(GameEntityService, StaticDataService, FormulaService, UnitType.Both);
        }
        // The current dialog is dispatched again with ForceForeground so it is shown with the
        // updated properties.
        OpenDialogSignal.Dispatch(DialogService.CurrentDialog, DialogPriority.ForceForeground);
      }  
    }
  }
}
