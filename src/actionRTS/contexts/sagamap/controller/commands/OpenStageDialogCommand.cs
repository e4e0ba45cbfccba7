/*
 * Builds the properties for the saga map stage dialog from the injected level info and localized
 * name, then asks for the dialog to be opened in front of anything else. The level info and name
 * arrive as the values dispatched with OpenStageDialogSignal, injected by type. The services
 * supply the allowed unit type and the unit list shown in the dialog.
 */
using strange.extensions.command.impl;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.utils;
using com.elroria.actionRTS.contexts.sagamap.view.mediators.ui.vos;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.balancing.gen.enums;

namespace com.elroria.actionRTS.contexts.sagamap.controller.commands
{
  public class OpenStageDialogCommand : Command
  {
    [Inject]
    public SagaMapLevelInfoVO LevelInfo
    {
      get;
      set;
    }
    [Inject]
    public TextLocalizeVO LevelName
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
    public IFormulaService FormulaService
    {
      get;
      set;
    }

    
    public OpenStageDialogCommand() 
    {
    
    }

    public override void Execute()
    {
      // The level's allowed unit type filters which units UnitUtils lists in the dialog.
      var unitTypeAllowed = StaticDataService.GetAllowedUnitTypeForSagaMapLevel(LevelInfo.ID);
      // HARD is preselected once the level has three stars on NORMAL. For example, 3 stars gives
      // HARD, while 2 or 0 stars gives NORMAL.
      BattleDifficulty difficulty = LevelInfo.EarnedStars[BattleDifficulty.NORMAL] == 3 ? BattleDifficulty.HARD : BattleDifficulty.NORMAL;
      // The level counts as offline when its NORMAL reward list is empty: Count 0 gives IsOffline
      // true, and Count 2 gives false. ForceForeground is passed as the dialog priority.
      OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("StageDialog", "Default"),
        new SagaMapStageDialogPropertiesVO {
          ID = LevelInfo.ID,
          LevelName = LevelName,
          EarnedStars = LevelInfo.EarnedStars,
          LevelType = LevelInfo.LevelType,
          IsUnlocked = LevelInfo.IsUnlocked,
          Rewards = LevelInfo.Rewards,
          LootBoxes = LevelInfo.LootBoxes,
          SelectedDifficulty = difficulty,
          IsOffline = LevelInfo.Rewards[BattleDifficulty.NORMAL].Count <= 0,
          UnitInfoList = UnitUtils.GetUnitInfoList(GameEntityService, StaticDataService, FormulaService, unitTypeAllowed),
          AllowedUnitAmount = LevelInfo.AllowedUnitAmount
        }),
        DialogPriority.ForceForeground);
    }
  }
}
