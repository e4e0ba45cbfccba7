/*
 * Decides whether a saga map battle can start and, if so, requests the gameplay scene. The checks
 * run in order: the level must exist, the client must be logged in, and there must be units of the
 * level's allowed type. Each failure reports a result on StartBattleConfirmSignal and stops. Past
 * these checks the result depends on unit state, and only OK also dispatches LoadSceneSignal with
 * the battle parameters.
 */
using strange.extensions.command.impl;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.sagamap.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.entities;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.model.sagaMap;
using com.elroria.dallaBex;
using com.elroria.actionRTS.assetbundle.services.impl;
using com.elroria.actionRTS.contexts.sagamap.enums;

namespace com.elroria.actionRTS.contexts.sagamap.controller.commands
{
  public class StartBattleCommand : Command
  {
    [Inject]
    public int SagaMapLevelId
    {
      get;
      set;
    }
    [Inject]
    public BattleDifficulty BattleDifficulty
    {
      get;
      set;
    }
    [Inject]
    public ISagaMapService SagaMapService
    {
      get;
      set;
    }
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
    public LoadSceneSignal LoadSceneSignal
    {
      get;
      set;
    }
    [Inject]
    public StartBattleConfirmSignal ConfirmSignal
    {
      get;
      set;
    }
    [Inject]
    public IDallaBex DallaBex
    {
      get;
      set;
    }

    
    public StartBattleCommand() 
    {
    
    }

    public override void Execute()
    {
      SagaMapLevelModel levelModel = SagaMapService.GetSagaMapLevel(SagaMapLevelId);
      // A missing level is reported as an internal error before the login or unit checks run.
      if (levelModel == null)
      {
        ConfirmSignal.Dispatch(StartBattleResult.InternalError);
        return;
      }

      if (!DallaBex.IsLoggedIn())
      {
        ConfirmSignal.Dispatch(StartBattleResult.Disconnected);
        return;
      }

      var unitTypeAllowed = StaticDataService.GetAllowedUnitTypeForSagaMapLevel(SagaMapLevelId);
      var units = GameEntityService.GetUnitsFromType(unitTypeAllowed);

      if (units == null || units.Count == 0)
      {
        ConfirmSignal.Dispatch(StartBattleResult.NoUnitsFromRequiredType);
        return;
      }

      bool hasHealthyUnit = false;
      int numOfDamagedUnits = 0;

      // The loop scans until the first unit that is not repairing and has health above zero,
      // counting repairing units met before it. For units [repairing, dead, healthy] it stops at
      // index 2 with one damaged unit counted, but that count is read only when no healthy unit is
      // found.
      for (int i = 0; i < units.Count; i++)
      {
        if (units[i].IsRepairing)
        {
          numOfDamagedUnits++;
        }
        else if (units[i].GetCurrentHealthPoints() > 0)
        {
          hasHealthyUnit = true;
          break;
        }
      }

      // Without a healthy unit, any repairing unit yields UnitsUnderRepair; when none is
      // repairing, the result is AllAvailableUnitsDead.
      if (hasHealthyUnit)
      {
        // These parameters travel with LoadSceneSignal. MAP_ID is looked up in the level's MapID
        // by the chosen difficulty.
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("SAGAMAP_LEVEL_ID", SagaMapLevelId);
        parameters["BATTLE_DIFFICULTY"] = BattleDifficulty;
        parameters["MAP_ID"] = levelModel.MapID[BattleDifficulty];
        parameters["BATTLE_TYPE"] = BattleType.Pve;
        parameters["ALLOWED_UNIT_AMOUNT"] = StaticDataService.GetAllowedUnitAmountForSagaMapLevel(SagaMapLevelId);

        // OK is dispatched before the scene load is requested.
        ConfirmSignal.Dispatch(StartBattleResult.OK);
        LoadSceneSignal.Dispatch(SceneEnum.Gameplay, parameters, false);
      }
      else if (numOfDamagedUnits > 0)
      {
        ConfirmSignal.Dispatch(StartBattleResult.UnitsUnderRepair);
      }
      else
      {
        ConfirmSignal.Dispatch(StartBattleResult.AllAvailableUnitsDead);
      }

      // This runs after all three outcome branches, failures included, but not after the early
      // returns above. It selects the asset setting named for this level.
      AssetSettingService.Instance.SetCurrentSetting(StaticDataService.GetSettingNameForSagaMapLevel(SagaMapLevelId));
    }
  }
}
